using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Loading;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Droid.Steps.Launch
{
    /// <summary>
    /// The app's entry screen, in two roles:
    /// <list type="bullet">
    /// <item>started by the launcher (MAIN/LAUNCHER, no step): it shows the loading screen and asks the step repository for
    /// the initial step, which it hands to the navigation mediator; the mediator's navigation orchestrator then starts that
    /// step's screen and finishes this one;</item>
    /// <item>the screen of the launcher step (<see cref="ILauncherStep"/>, an outage notice at start): it shows the alert.</item>
    /// </list>
    /// </summary>
    [Activity(Label = "pribeRel", MainLauncher = true, Theme = "@style/pribeRel.Theme.Launch", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class LauncherStepActivity : StepActivity<LauncherStepViewModel>
    {
        /// <summary>
        /// Created only once a view model is loaded, so it stays null when the launcher starts the
        /// activity without a step.
        /// </summary>
        private SingleAlertPresenter _presenter;

        protected override bool WhiteNavigationControlButtons => true;

        protected override void OnCreatedWithoutStep()
        {
            SetContentView(Resource.Layout.loader_layout);

            var dependencyService = ((BaseApplication)Application).DependencyService;
            var repository = dependencyService.Resolve<IStepRepository>();
            var mediator = dependencyService.Resolve<INavigationMediator>();
            var logger = dependencyService.Resolve<ILogger>();

            // The mediator waits for the step on the calling thread: not the main thread, which the navigation needs.
            Task.Run(() =>
            {
                try
                {
                    mediator.TryNavigationAction(async () => new TransitionIntent(null, await repository.GetInitialStepAsync()));
                }
                catch (Exception exception)
                {
                    logger?.Error("The initial step could not be shown.", exception, "LSA000001");
                }
            });
        }

        protected override void OnViewModelLoaded()
        {
            // The alert presenter needs a container with the presenterContent id; it is built in
            // code at full width, wrapping its content's height.
            var root = new LinearLayout(this) { Orientation = Orientation.Vertical };
            var container = new FrameLayout(this) { Id = Resource.Id.presenterContent };
            root.AddView(container, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            SetContentView(root);
            _presenter = new SingleAlertPresenter(this, container);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();
            // The alert is shown only when there is one; PresentAsync is not awaited, so binding
            // finishes without waiting for the alert.
            if (ViewModel?.Alert != null)
                _presenter?.PresentAsync(ViewModel.Alert);
        }
    }
}
