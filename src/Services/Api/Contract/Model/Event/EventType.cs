namespace pribeRel.Services.Api.Contract.Model.Event
{
    /// <summary>
    /// What an event from the queue asks of the app
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Numbered from 0 in this order, so reordering members changes their numeric values.
        /// </summary>
        AuthenticationRequired,
        CredentialRenewalRequired,
        CredentialBoundToDevice
    }
}
