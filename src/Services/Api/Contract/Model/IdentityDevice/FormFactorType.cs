namespace pribeRel.Services.Api.Contract.Model.IdentityDevice
{
    /// <summary>
    /// The kind of device
    /// </summary>
    public enum FormFactorType
    {
        /// <summary>
        /// This is the only member, so it is also the default value (0).
        /// </summary>
        Mobile
    }
}
