/*
 * Backs the About screen on the dashboard. The view model is built with the running version
 * string, and each link action passes the URL held by the matching view model entry to the
 * dashboard state to open. The tutorial action and the return to the dashboard also go through
 * that state.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.About;
using pribeRel.Presentation.Contract.Navigation;
using pribeRel.Presentation.States.Dashboard;

namespace pribeRel.Presentation.Steps.Dashboard
{
    public class AboutStep : BaseStep<BaseDashboardState, AboutViewModel>, IAboutStep
    {
        /// <summary>
        /// Only the state, mediator and version string are used to build the view model; the other
        /// parameters have defaults so callers may omit them.
        /// </summary>
        public AboutStep(BaseDashboardState state, INavigationMediator navigationMediator, string currentVersion,
            IEnumerable<PageMessage> messages = null, IStep childStep = null, TransitionStyle transitionStyle = TransitionStyle.Gradient) : base(state)
        {
            StepViewModel = new AboutViewModel(navigationMediator, this, currentVersion);
        }

        public void OnShowTutorial()
        {
            State.OnShowTutorial();
        }
        
        public void OnDashboard()
        {
            State.NavigateBack();
        }

        public void OnFeedback()
        {
            // The URL is read from the view model when the action fires, so whatever value it
            // holds at that moment is opened.
            State.LaunchUrl(StepViewModel.Feedback.Url.Value);
        }

        public void OnHelp()
        {
            State.LaunchUrl(StepViewModel.Help.Url.Value);
        }
        
        public void OnSupportedServices()
        {
            State.LaunchUrl(StepViewModel.SupportedServices.Url.Value);
        }
        
        public void OnAbout()
        {
            State.LaunchUrl(StepViewModel.About.Url.Value);
        }
    }
}
