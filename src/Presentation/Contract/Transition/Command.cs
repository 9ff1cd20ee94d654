/*
 * Transition command kinds, covering launch, back and next, tab changes, replace, reset, pop and
 * back-to-root. Launch is the zero value, and inserting a member shifts the values of all members
 * after it.
 */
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
        FacialVerificationToDashboard,
        Continue,
        Forward,
        Backward,
        Begin,
        Action,
        Entering,
        Editing,
        Edit,
        Settings,
        NotNow,
        Finalise,
        Replace,
        ReplaceAll,
        Reset,
        Pop,
        Tab,
        ChildTab,
        SiblingTab,
        BackToRoot
    }
}
