/*
 * Step contract with one handler each for tutorial, dashboard, feedback, help, supported services
 * and about.
 */
namespace pribeRel.Presentation.Contract.Steps.About
{
    public interface IAboutStep : IStep
    {
        void OnShowTutorial();
        void OnDashboard();
        void OnFeedback();
        void OnHelp();
        void OnSupportedServices();
        void OnAbout();
    }
}
