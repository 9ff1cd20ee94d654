/*
 * Turns queued TransitionIntents into Android activity switches and tracks the foreground activity
 * through activity lifecycle callbacks. Usually Transition starts the step's activity with a GUID
 * extra that keys a TransitionIntentHolder and finishes the current one. It leaves the completion
 * callback to OnActivityResumed, so the base queue advances only once the new activity has
 * resumed. Connection alerts, identity strength dialogs, document success steps and browse or
 * store steps are instead completed at once, without replacing the current activity.
 * OnMoveToForeground and OnMoveToBackground toggle AppInBackground, which pauses and resumes the
 * base queue, and they publish app lifecycle events.
 */
using System;
using System.Collections.Concurrent;
using Android.App;
using Android.OS;
using Android.Content;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Event.Contract;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Contract.Steps.Connection;
using Xamarin.Essentials;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.DeadEnd;
using pribeRel.Services.Timer.Contract;
using pribeRel.Services.Log.Contract;
using Java.Lang;
using pribeRel.Presentation.Contract.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Droid.Views.CustomDialog;
using pribeRel.Presentation.Contract.Steps.Browse;
using pribeRel.Presentation.Contract.Steps.Store;
using pribeRel.Services.Timer.Droid;
using AndroidX.Lifecycle;

namespace pribeRel.Droid.Navigation
{
    public class NavigationOrchestrator : NavigationOrchestratorBase, Android.App.Application.IActivityLifecycleCallbacks, ILifecycleObserver
    {
        protected readonly StepOrchestrator StepOrchestrator;

        /// <summary>
        /// Intent extra name carrying the GUID that links a started activity back to its
        /// TransitionIntentHolder in _stepDictionary.
        /// </summary>
        private const string _stepId = "StepId";
        /// <summary>
        /// Entries are added per activity transition and removed only when the activity they
        /// launched is itself replaced through Transition, so the holder stays readable in
        /// OnActivityCreated and OnActivityResumed.
        /// </summary>
        private readonly ConcurrentDictionary<string, TransitionIntentHolder> _stepDictionary = new ConcurrentDictionary<string, TransitionIntentHolder>();

        /// <summary>
        /// Set on create and resume, and cleared on stop only when the stopped activity is still
        /// current; every use re-checks it for null.
        /// </summary>
        protected Activity CurrentActivity;

        private readonly IEventService _eventService;
        private readonly IServerEventManager _serverEventManager;
        private readonly IDeviceActivityTimer _deviceActivityTimer;
        private readonly ILogger _logger;

        // Connection step
        private AlertDialog _alertDialog;
        /// <summary>
        /// True from when the connection alert is shown until its Dismiss button is tapped or any
        /// activity is created; while true, a ConnectionStep does not open another alert.
        /// </summary>
        private bool _isShowingAlertDialog;

        public NavigationOrchestrator(StepOrchestrator stepOrchestrator,
                                      IEventService eventService,
                                      IServerEventManager serverEventManager,
                                      IDeviceActivityTimer deviceActivityTimer,
                                      ILogger logger)
        {
            StepOrchestrator = stepOrchestrator;
            _eventService = eventService;
            _serverEventManager = serverEventManager;
            _deviceActivityTimer = deviceActivityTimer;
            _logger = logger;
        }

        /// <summary>
        /// Called by the base queue for its head intent. The queue stays blocked until onCompletion
        /// runs, which the special cases below do at once and the activity path defers to the new
        /// activity's OnActivityResumed.
        /// </summary>
        protected override void Transition(TransitionIntent intent, System.Action onCompletion)
        {
            // Logging
            _logger.Verbose($"Transitioning from {intent.FromStep?.GetType().Name ?? "Any"} to {intent.ToStep.GetType().Name}", category: "Transition");

            // Entry and exit animations
            var info = TransitionCreator.GetTransitionInfo(intent);

            // Check for no connection
            // Don't show connection step if we are already in a DeadEndActivity
            if (intent.ToStep is ConnectionStep connectionStep && CurrentActivity is not DeadEndActivity && !_isShowingAlertDialog)
            {
                // Transition to the dashboard step behind the connection step so it's not null on previous press
                onCompletion();
                // onCompletion has already released the queue, so later intents can run while this
                // non-cancelable alert is up.
                DisplayNoConnectionAlert(connectionStep);
                return;
            }

            // A ConnectionStep reaches here when an alert is already showing or the current
            // activity is a DeadEndActivity, and is then handled like any other step.
            _serverEventManager.DidStartLoadingStep(intent.ToStep);

            // Special cases
            // Special case for identity strength pop up
            if (intent.ToStep is IdentityStrengthMessagePopupStep popupStep)
            {
                onCompletion();
                // No activity is started; the dialog is built on the main thread from whichever
                // activity is current when the posted action runs.
                MainThread.BeginInvokeOnMainThread(() => IdentityStrengthDialog.Build(CurrentActivity, popupStep).Show());
                return;
            }

            // For success steps, we want to finish the show loading and go straight to the next step
            if (intent.ToStep is IDocumentIdentitySuccessStep documentIdentitySuccessStep)
            {
                // The success step gets no activity. Its transition and loading are marked
                // finished at once, then the calling thread waits for ShowLoading to turn false
                // before firing the view model's next command, whose navigation can proceed
                // because the queue is already released.
                onCompletion();
                _serverEventManager.DidFinishLoadingStep(intent.ToStep);
                var viewModel = (pribeRel.Presentation.Contract.Steps.DocumentIdentitySuccessStep.DocumentIdentitySuccessViewModel)documentIdentitySuccessStep.ViewModel;

                while (viewModel.ShowLoading) ;

                viewModel.NextButton.OnTapped.Execute(null);
                return;
            }

            if (intent.ToStep is IBrowseStep || intent.ToStep is INavigateToStoreStep)
            {
                // The browser or store activity is started on top of the current one, without
                // finishing it and without a holder, so no completion waits on its resume.
                onCompletion();

                if (CurrentActivity is null)
                    return;

                // Open Browser
                var nextIntent = StepOrchestrator.GetActivity(CurrentActivity, intent.ToStep);
                CurrentActivity.StartActivity(nextIntent);

                // Don't Transition to the Browse Page and just ignore the intent
                // Don't Transition to the Store Page and just ignore the intent
                return;
            }

            if (CurrentActivity is null)
            {
                // With no current activity, the intent is completed and dropped rather than left
                // blocking the queue.
                onCompletion();
                return;
            }

            // Get intent for the new activity
            var androidIntent = StepOrchestrator.GetActivity(CurrentActivity, intent.ToStep);
            if (androidIntent is null)
            {
                // Fail silently if we don't know about that activity.
                onCompletion();
                return;
            }

            // Start new activity
            var id = Guid.NewGuid().ToString();

            // A fresh GUID per transition keys the holder, so two transitions to the same step
            // type never share an entry; the GUID travels in the Android intent and is read back
            // by the launched activity's callbacks.
            _stepDictionary.TryAdd(id, new TransitionIntentHolder
            {
                Intent = intent,
                OnCompletion = onCompletion
            });

            androidIntent.PutExtra(_stepId, id);

            CurrentActivity?.RunOnUiThread(() =>
            {
                // CurrentActivity is read again because OnActivityStopped may have cleared it
                // between posting and running; if so, the queue is released without starting
                // anything.
                if (CurrentActivity is null)
                {
                    onCompletion();
                    return;
                }

                CurrentActivity.StartActivity(androidIntent);
                // <Guard>
                if (CurrentActivity is IStepActivity)
                {
                    // The activity being left was launched by an earlier transition; its holder is
                    // dropped here because that activity is now finishing and will not resume
                    // again.
                    var stepId = CurrentActivity.Intent.GetStringExtra(_stepId);
                    if (stepId != null && _stepDictionary.TryRemove(stepId, out var transitionHolder))
                    {
                        _logger.Verbose($"Removed step ({transitionHolder.Intent.ToStep.GetType().Name}) for activity {CurrentActivity.GetType().Name}", category: "Transition");
                    }
                }
                //</Guard>
                CurrentActivity.Finish();
                // Called after StartActivity and Finish so the chosen enter and exit animations
                // replace the default activity switch animation.
                CurrentActivity.OverridePendingTransition(info.enterAnimation, info.exitAnimation);
            });
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            _logger.Verbose(activity.GetType().Name, category: "OnActivityCreated");

            CurrentActivity = activity;

            if (activity is IStepActivity stepActivity)
            {
                // TryGetValue rather than TryRemove leaves the holder in place for the completion
                // step in OnActivityResumed.
                var stepId = activity.Intent.GetStringExtra(_stepId);
                // In case there is an exception created while creating the previous activity.
                if (stepActivity.Step is null && stepId != null && _stepDictionary.TryGetValue(stepId, out var transitionHolder))
                {
                    stepActivity.AssignStep(transitionHolder.Intent.ToStep);
                }
            }
            // Creating any activity clears the flag, so a later ConnectionStep may show a new
            // alert.
            _isShowingAlertDialog = false;
        }

        public void OnActivityDestroyed(Activity activity)
        {
            DismissDialogOnDestroy();
            _logger.Verbose(activity.GetType().Name, category: "OnActivityDestroyed");
        }

        public void OnActivityPaused(Activity activity)
        {
            _logger.Verbose(activity.GetType().Name, category: "OnActivityPaused");
        }

        public void OnActivityResumed(Activity activity)
        {
            _logger.Verbose(activity.GetType().Name, category: "OnActivityResumed");
            // Also set on resume so an activity returning to the front, such as one left under a
            // browser or store activity, becomes current again after its stop cleared it.
            CurrentActivity = activity;
            if (activity is TimerActivity timerActivity)
            {
                timerActivity.DeviceActivityTimer = _deviceActivityTimer;
            }

            var stepId = activity.Intent.GetStringExtra(_stepId);
            // Every resume looks up the holder, but only the first resume after launch runs the
            // completion.
            if (!string.IsNullOrWhiteSpace(stepId) && _stepDictionary.TryGetValue(stepId, out var transitionHolder))
            {
                if (transitionHolder is not null)
                {
                    // Some steps actually need this invoke after pausing.
                    // E.g. managed camera view. initialising this will open the camera
                    // but if we call completion this will close the activity
                    if (transitionHolder.OnCompletionExecuted == false)
                    {
                        _logger.Verbose("Running completion callback.", category: "OnActivityResumed");
                        // Marked before invoking, so the completion runs at most once per holder
                        // even if the callback leads back into this path.
                        transitionHolder.OnCompletionExecuted = true;
                        transitionHolder.OnCompletion();
                        // Loading is marked finished only after the base queue has dequeued this
                        // intent and possibly started the next one.
                        _serverEventManager.DidFinishLoadingStep(transitionHolder.Intent.ToStep);
                    }
                }
            }
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
            _logger.Verbose(activity.GetType().Name, category: "OnActivitySaveInstanceState");
        }

        public void OnActivityStarted(Activity activity)
        {
            _logger.Verbose(activity.GetType().Name, category: "OnActivityStarted");
        }

        public void OnActivityStopped(Activity activity)
        {
            _logger.Verbose(activity.GetType().Name, category: "OnActivityStopped");
            // Android stops the old activity after the new one has resumed, so clearing
            // unconditionally would wipe the new CurrentActivity.
            if (CurrentActivity == activity)
            {
                CurrentActivity = null;
            }
        }

        [Lifecycle.Event.OnStart]
        [Java.Interop.Export]
        public void OnMoveToForeground()
        {
            // Acts only after OnMoveToBackground has set the flag, so the first OnStart, with the
            // flag still false, publishes nothing and leaves the queue alone.
            if (AppInBackground.Value)
            {
                _logger.Verbose("App foregrounded.", category: "OnMoveToForeground");
                OnAppForegrounded();
                _eventService.Publish<object>(EventKey.AppEnterForeground);
            }
        }

        [Lifecycle.Event.OnStop]
        [Java.Interop.Export]
        public void OnMoveToBackground()
        {
            _logger.Verbose("App backgrounded", category: "OnMoveToBackground");
            // Setting AppInBackground makes NavigateTo queue intents without running them until
            // OnAppForegrounded.
            OnAppBackgrounded();
            _eventService.Publish<object>(EventKey.AppEnterBackground);
        }

        // Connection step check
        private void DisplayNoConnectionAlert(ConnectionStep step)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (CurrentActivity is null)
                    return;

                // https://github.com/xamarin/Xamarin.Forms/issues/1500
                // CurrentActivity Android.App.AlertDialog can't create handler inside a thread that has not called Looper.prepare()
                // fixed by ensuring the code runs inside the main thread.
                var builder = new AlertDialog.Builder(CurrentActivity);
                // Not cancelable, so the Dismiss button is the only user path that calls the
                // step's OnDismiss and clears the flag.
                builder.SetCancelable(false);

                builder.SetTitle("No internet connection");
                builder.SetMessage("Check you are connected to the internet and flight mode is turned off.");
                builder.SetNegativeButton("Dismiss", (s, e) =>
                {
                    step.StepViewModel.OnDismiss();
                    _isShowingAlertDialog = false;
                });
                _alertDialog = builder.Create();
                _alertDialog.Show();
                _isShowingAlertDialog = true;
            });
        }

        private void DismissDialogOnDestroy()
        {
            // Dismissing here does not run the Dismiss button handler, so OnDismiss is not called
            // and the flag stays set until the next OnActivityCreated.
            if (_isShowingAlertDialog)
            {
                _alertDialog?.Dismiss();
            }
        }
    }

    /// <summary>
    /// Pairs a transition with its queue completion callback under one GUID; OnCompletionExecuted
    /// lets OnActivityResumed run the callback only once across repeated resumes.
    /// </summary>
    class TransitionIntentHolder : Java.Lang.Object
    {
        public TransitionIntent Intent { get; set; }
        public System.Action OnCompletion { get; set; }
        public bool OnCompletionExecuted { get; set; }
    }
}
