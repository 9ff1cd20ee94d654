/*
 * Document kinds for linking; Passport is zero-valued.
 */
namespace pribeRel.Presentation.Contract.Steps.Linking
{
    public enum TriggerDocument
    {
        Passport, Medicare, DriverLicence, BirthCertificate, AustralianVisa, ImmiCard, CitizenshipCertificate
    }
}
