using pribeRel.Presentation.Contract.States;

namespace pribeRel.Presentation.Contract.Transition
{
    public enum Command
    {
        Launch,
        Back,
        Next,
        DashboardToAboutTab,
        DashboardToSettingsTab,
        DashboardToAccountDetailsTab,
        DocumentSuccessToDashboard,
        FacialVerificationToDashboard
    }
}
