/*
 * Features an app can be given, listed by IApplication.Capabilities and passed to IRulesEngine
 * through IProcessInformation.Capabilities.
 */
namespace pribeRel.Business.Contract.Common.Application
{
    public enum Capability
    {
        UpdateEmail,
        PassportOCR,
        MedicareOCR,
        CaptureDeviceAustralianPhotoID,
        FvsPassport,
        AustralianVisa,
        ImmiCard,
        CitizenshipCertificate,
        MarriageCertificate,
        ChangeOfName
    }
}
