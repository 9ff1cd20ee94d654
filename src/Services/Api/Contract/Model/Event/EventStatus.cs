namespace pribeRel.Services.Api.Contract.Model.Event
{
    /// <summary>
    /// Where an event is in its life
    /// </summary>
    public enum EventStatus
    {
        /// <summary>
        /// Numbered from 0 in this order, so inserting a member renumbers those after it.
        /// </summary>
        Raised,
        Handled,
        Timeout,
        Queued,
        Reserved
    }
}
