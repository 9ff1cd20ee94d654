/*
 * Action subtypes for dashboard destinations; members take integer values by position, so
 * inserting one shifts every later value.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
    public enum DashboardAction
    {
        Passport,
        DriverLicence,
        Medicare,
        About,
        Settings,
        Account,
        Tutorial,
        FVS,
        PribeRelHelp,
        WhereCanILogin,
        BirthCertificate,
        ChangePassword,
        ViewPribeRelInformation,
    }
}
