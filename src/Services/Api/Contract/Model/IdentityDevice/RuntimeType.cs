namespace pribeRel.Services.Api.Contract.Model.IdentityDevice
{
    /// <summary>
    /// What the app runs on
    /// </summary>
    public enum RuntimeType
    {
        /// <summary>
        /// This is the only member, so a default RuntimeType is Xamarin (0).
        /// </summary>
        Xamarin
    }
}
