/*
 * Checks session behaviour end to end on the host example, and checks how the navigation queue
 * handles an expired session in process. The first group starts host devices, either in a Mock
 * test case or pointed at a ServerRun identity-server process. That process's console output
 * supplies emailed codes and identity ids, and its console input raises log-in requests.
 * SessionExpiryQueueTests instead builds a Session and a NavigationMediator over an event service
 * with a RecordingPlatform. It publishes transition requests and reads back the order in which the
 * mediator hands them to the platform.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Session;
using pribeRel.Presentation;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Date;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Event.MVVMLight;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>
    /// The session's jobs on the host example: page errors, the session's identity, its expiry and the log-in requests it
    /// answers; Mock test cases where they cover the job, else the
    /// identity-server stand-in.
    /// </summary>
    public class SessionJobTests
    {
        /// <summary>
        /// HostRun.Register and LogOutAndIn use this password by default, so it is the account's
        /// current password after registration.
        /// </summary>
        private const string Password = "Secret#12345";

        [Fact]
        public void AWrongEmailCodeShowsItsError_TheRightOneGoesOn()
        {
            using var device = new HostRun();
            // Goes through onboarding and the terms to the email and sends a code the Mock case
            // refuses; 123456 is the code it accepts.
            device.Send("tap registerButton", "swipe viewPager", "swipe viewPager", "swipe viewPager", "tap nextButton",
                "tap nextButton", "type emailAddress sam@example.com", "tap nextButton", "type verificationCode 111111", "tap nextButton");
            Assert.Contains("pageErrorLabel \"Incorrect code", device.WaitFor("pageErrorLabel"));

            device.Send("type verificationCode 123456", "tap nextButton");
            // a Mock device without biometrics is offered none: the password comes next
            device.WaitFor("== CapturePasswordActivity");
        }

        [Fact]
        public void TheDashboardGreetsTheNameJustEntered()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);

            // Register reads the emailed code from the server's output and stops at the dashboard;
            // the greeting and the strength title come on that same screen.
            device.Register(server, "robin@example.com", given: "Robin");

            Assert.Contains("GreetingText \"Hi Robin!\"", device.WaitFor("IdentityStrengthTitle"));
        }

        [Fact]
        public void TheSessionExpires_TheNoticeThenTheWelcomeBackScreen()
        {
            using var device = new HostRun("session_expiry");
            device.Send("type passwordTextField MockPassw0rd!", "tap loginButton");
            device.WaitFor("== DashboardActivity");

            Assert.Contains("Your session has expired due to inactivity.", device.WaitFor("== AlertComponentActivity"));
            device.Send("tap AlertComponentActivity_Next");
            Assert.Contains("welcomeMessage \"Welcome back\"", device.WaitFor("== LoginActivity"));
        }

        [Fact]
        public void AWrongPasswordShowsItsError_FiveLockTheLogIn()
        {
            using var device = new HostRun("registered");
            device.Send("tap loginButton");
            device.WaitFor("passwordErrorLabel \"This field is required\"");
            device.Send("type passwordTextField wrong1");
            // Waiting for the echoed input moves the read position past it, so the next wait sees
            // only the screen that answers the typing.
            device.WaitFor("> type passwordTextField wrong1");
            Assert.DoesNotContain("passwordErrorLabel", device.WaitFor("forgotPassword")); // the corrected field's error goes
            device.Send("tap loginButton");
            Assert.Contains("pageErrorLabel \"The password you entered was invalid\"", device.WaitFor("pageErrorLabel"));

            // wrong1 was the first failed attempt, and attempts 2 to 5 make five, which brings the
            // lock-out.
            for (var attempt = 2; attempt <= 5; attempt++)
                device.Send("type passwordTextField wrong" + attempt, "tap loginButton");
            var locked = device.WaitFor("secondsLabel"); // the lock-out shows once its countdown runs
            Assert.Contains("Your account is currently locked because of too many failed attempts.", locked);
            Assert.Contains("minutesValue \"04\"", locked);
        }

        [Fact]
        public void MyIdentityListsTheDocuments_OneOpensItsFlow()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            device.Register(server, "dana@example.com", given: "Dana");

            device.Send("tap MyAccountTabButton");
            device.WaitFor("== AccountDetailsActivity");
            // Waiting on the document's type code makes the returned text cover the personal
            // details above it; 01/01/1990 is the 1990-01-01 date that Register enters.
            var identity = device.WaitFor("TypeCodeTextView \"CC\"");
            Assert.Contains("action_table_cell_description \"Dana\"", identity);
            Assert.Contains("action_table_cell_description \"01/01/1990\"", identity);
            Assert.Contains("TitleTextView \"Australian passport\"", identity);

            device.Send("tap DashboardDocumentLayout");
            device.WaitFor("== PassportOCRIntroActivity");
        }

        [Fact]
        public void AWrongCurrentPasswordIsRefused_TheNewOneLogsIn()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            device.Register(server, "lee@example.com");

            // Row 5 of Settings opens the password change; after the refusal only the current
            // password is retyped, and the new one stays filled in.
            device.Send("tap SettingsTabButton", "tap ActionTableBaseViewCell_Root#5", "type currentPasswordET Wrong#123456",
                "type passwordET Newpass#12345", "type resetConfirmPasswordET Newpass#12345", "tap nextButton");
            Assert.Contains("pageErrorLabel \"The password you entered was invalid\"", device.WaitFor("pageErrorLabel"));
            device.Send("type currentPasswordET " + Password, "tap nextButton");
            device.WaitFor("== SettingsActivity");

            // Logging out and in with the new password shows the change reached the server.
            device.LogOutAndIn("Newpass#12345");
        }

        [Fact]
        public void TheNewAddressIsShownAfterItsCode()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            device.Register(server, "kim@example.com");

            // 000000 is sent first as a code to be refused, and the real code is then read from
            // the server's output for the new address.
            device.Send("tap MyAccountTabButton", "tap hotspot", "type NewEmail_Edit kim.new@example.com", "tap GetCode_Button",
                "type VerificationCode 000000", "tap Submit_Button");
            Assert.Contains("pageErrorLabel \"Incorrect code", device.WaitFor("pageErrorLabel"));
            // The server's read position is already past the registration code, and the pattern
            // names the new address, so the earlier code cannot match.
            var code = server.WaitFor(@"email code for kim\.new@example\.com: (\d+)");
            device.Send("type VerificationCode " + code, "tap Submit_Button");

            Assert.Contains("action_table_cell_description \"kim.new@example.com\"", device.WaitFor("== AccountDetailsActivity"));
        }

        [Fact]
        public void AWrongReferenceCodeShowsItsError_ApproveAndDeclineReachTheServer()
        {
            using var server = new HostRun.ServerRun();
            using var device = new HostRun(server: server);
            device.Register(server, "ann@example.com");
            device.LogOutAndIn(Password); // the device is registered for the identity's events at this log-in
            // The server lists its identities, and the id of the one this test registered is taken
            // from that output.
            server.Command("identities");
            var identity = server.WaitFor(@"identity (\w+): ann@example\.com");

            // Raises a log-in request to MyTax for that identity, with 4321 as the code the device
            // must enter.
            server.Command($"login {identity} MyTax 4321");
            device.WaitFor("== AuthRequestActivity");
            device.Send("type verificationCode 1111", "tap acceptButton");
            Assert.Contains("pageErrorLabel \"Something is wrong with the code. Try again.\"", device.WaitFor("pageErrorLabel"));
            device.Send("type verificationCode 4321", "tap acceptButton");
            server.WaitFor(@"accepted the log-in to MyTax");
            device.WaitFor("== DashboardActivity");

            // This request carries no code, so it is declined without one.
            server.Command($"login {identity} MyGov");
            device.WaitFor("== AuthRequestActivity");
            device.Send("tap declineButton");
            server.WaitFor(@"rejected the log-in to MyGov");
        }
    }

    /// <summary>The session's expiry in the navigation queue (queued transitions are stamped with server time).</summary>
    [Collection("server time")]
    public class SessionExpiryQueueTests
    {
        /// <summary>
        /// A session's expiry (asked for from no step) goes while the session is expired; a log-in request waits for a
        /// logged-in session, even one raised once the session expired.
        /// </summary>
        [Fact]
        public void AnExpiredSession_TakesTheExpiryTransition_ALogInRequestWaitsForALogIn()
        {
            // Aligns the shared server clock with the local one before any transition is stamped;
            // the "server time" collection keeps tests that touch this clock from running in
            // parallel.
            ServerDateTime.Synchronise(DateTime.UtcNow);
            var events = new MvvmEventService();
            var session = new Session(events);
            var platform = new RecordingPlatform();
            using var mediator = new NavigationMediator(events, session, platform, new Online(), new NoConnectivity());
            session.AuthenticatedContext = new ExpiredContext(LogoutReason.InactivityTimeoutReached);

            // The transition with a step must wait for a logged-in session; the one with no step
            // is the expiry, published after it.
            var request = new TransitionIntent(new StubStep(), null, Command.Continue);
            var expiry = new TransitionIntent(null, null, Command.Continue);
            events.Publish(EventKey.TransitionRequested, request);
            events.Publish(EventKey.TransitionRequested, expiry);

            // The expiry overtakes the earlier request, and nothing else arrives within 300 ms, so
            // the request is being held.
            Assert.Same(expiry, platform.Next());
            Assert.Null(platform.Next(300));
            session.AuthenticatedContext = new AuthenticationContext(AuthenticationState.AuthenticatedPasswordOnly, null, null, "session");
            // The new publish wakes the queue, and the held request, queued before it, is handed
            // over first.
            events.Publish(EventKey.TransitionRequested, new TransitionIntent(new StubStep(), null, Command.Continue)); // wakes the queue
            Assert.Same(request, platform.Next());
        }

        /// <summary>
        /// Records, in order, each transition the mediator navigates to, for the test to take back
        /// with Next.
        /// </summary>
        private class RecordingPlatform : INavigationOrchestrator
        {
            private readonly BlockingQueue _transitions = new BlockingQueue();

            public ObservableProperty<bool> AppInBackground { get; } = new ObservableProperty<bool>(false);

            public void NavigateTo(TransitionIntent transition, Action<TransitionIntent, Exception> onCompletion)
            {
                _transitions.Add(transition);
                // Completion is reported on a thread-pool task, so the mediator's callback does
                // not run inside its own NavigateTo call.
                Task.Run(() => onCompletion(transition, null));
            }

            /// <summary>
            /// Waits up to 5 seconds by default and returns null when the time runs out.
            /// </summary>
            public TransitionIntent Next(int milliseconds = 5000) => _transitions.Take(milliseconds);
        }

        private class BlockingQueue
        {
            private readonly Queue<TransitionIntent> _items = new Queue<TransitionIntent>();

            public void Add(TransitionIntent item)
            {
                lock (_items)
                {
                    _items.Enqueue(item);
                    Monitor.PulseAll(_items);
                }
            }

            /// <summary>
            /// Waits at most once: if the queue is empty, Monitor.Wait releases the lock until Add
            /// pulses or the time runs out, and then an item or null is returned.
            /// </summary>
            public TransitionIntent Take(int milliseconds)
            {
                lock (_items)
                {
                    if (_items.Count == 0)
                        Monitor.Wait(_items, milliseconds);
                    return _items.Count > 0 ? _items.Dequeue() : null;
                }
            }
        }

        private class StubStep : IStep
        {
            /// <summary>
            /// Gives intents a step, which marks them as ordinary requests rather than the
            /// step-less expiry.
            /// </summary>
            public IViewModel ViewModel => null;
            public void RefreshViewModel() { }
        }

        private class Online : IConnectionMonitor
        {
            /// <summary>
            /// The state is always Internet, and the event ignores its handlers, so no network
            /// change is ever raised.
            /// </summary>
            public NetworkState CurrentState => NetworkState.Internet;
            public event HandleNetworkChange NetworkChanged { add { } remove { } }
        }

        private class NoConnectivity : IConnectivity
        {
            /// <summary>
            /// Every member does nothing.
            /// </summary>
            public void RegisterMonitor() { }
            public void UnregisterMonitor() { }
            public void OnDismissAlert() { }
        }
    }
}
