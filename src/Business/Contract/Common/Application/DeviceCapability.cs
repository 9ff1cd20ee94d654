namespace pribeRel.Business.Contract.Common.Application
{
    /// <summary>
    /// What the device can do. The values stand in the order of the launcher's DeviceCapabilityInfo,
    /// which is cast to this type value for value.
    /// </summary>
    public enum DeviceCapability
    {
        /// <summary>
        /// Inserting or reordering members breaks the value-for-value cast from the launcher.
        /// </summary>
        TouchID,
        Fingerprint,
        FaceID,
        FaceUnlock,
        Camera
    }
}
