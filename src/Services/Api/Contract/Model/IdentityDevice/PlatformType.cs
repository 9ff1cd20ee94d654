namespace pribeRel.Services.Api.Contract.Model.IdentityDevice
{
    /// <summary>
    /// The operating system of a device
    /// </summary>
    public enum PlatformType
    {
        /// <summary>
        /// This is the only member, so a default PlatformType is Android (0).
        /// </summary>
        Android
    }
}
