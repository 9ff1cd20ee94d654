/*
 * Five account details actions, numbered implicitly from zero in declaration order.
 */
namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public enum AccountDetailsAction
    {
        DriverLicence,
        Passport,
        Medicare,
        FVS,
        SupportedServices
    }
}
