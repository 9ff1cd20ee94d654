/*
 * Checks which presentation state type DefaultStepRepository asks its container for, given each
 * business state that a fixed rules engine returns. The container records the requested type and
 * throws, which ends GetNextStepAsync before any state is built. The test first confirms that the
 * throw happened, then reads the recorded type. A business state with no presentation state must
 * throw ArgumentOutOfRangeException before any type is requested.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Presentation;
using pribeRel.Presentation.States;
using pribeRel.Presentation.States.Dashboard;
using pribeRel.Presentation.States.Linking;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Event.MVVMLight;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>Which presentation state DefaultStepRepository resolves for the business state the rules give.</summary>
    public class StepRepositoryTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for each case, so Requested starts out null every
        /// time.
        /// </summary>
        private readonly RecordingContainer _container = new RecordingContainer();

        /// <summary>
        /// Only the container and the rules are real here; nulls fill the constructor's other
        /// dependencies.
        /// </summary>
        private DefaultStepRepository Repository(BusinessState next) =>
            new DefaultStepRepository(new MvvmEventService(), new TestLogger(), null, _container, null, null, new FixedRules(next), null);

        /// <summary>
        /// Two mappings are easy to confuse: Dashboard resolves DefaultDashboardState, while
        /// ZeroProofing resolves DashboardState.
        /// </summary>
        [Theory]
        [InlineData(BusinessState.AccountSetup, typeof(AccountSetupState))]
        [InlineData(BusinessState.VersionUpgrade, typeof(VersionUpgradeState))]
        [InlineData(BusinessState.Authenticate, typeof(AuthenticateState))]
        [InlineData(BusinessState.Email, typeof(EmailState))]
        [InlineData(BusinessState.EmailVerification, typeof(EmailVerificationState))]
        [InlineData(BusinessState.PersonalDetails, typeof(PersonalDetailsState))]
        [InlineData(BusinessState.Logout, typeof(LogoutState))]
        [InlineData(BusinessState.Dashboard, typeof(DefaultDashboardState))]
        [InlineData(BusinessState.LinkingContinuation, typeof(LinkingContinuationState))]
        [InlineData(BusinessState.ZeroProofing, typeof(DashboardState))]
        [InlineData(BusinessState.Passport, typeof(PassportState))]
        [InlineData(BusinessState.Medicare, typeof(MedicareState))]
        [InlineData(BusinessState.DriverLicence, typeof(DriverLicenceState))]
        [InlineData(BusinessState.BindingFailed, typeof(BindingFailedState))]
        [InlineData(BusinessState.LinkingDocumentOption, typeof(LinkingState))]
        [InlineData(BusinessState.BirthCertificate, typeof(BirthCertificateState))]
        [InlineData(BusinessState.ImmiCard, typeof(ImmiCardState))]
        [InlineData(BusinessState.AustralianVisa, typeof(AustralianVisaState))]
        [InlineData(BusinessState.CitizenshipCertificate, typeof(CitizenshipCertificateState))]
        [InlineData(BusinessState.FacialVerification, typeof(FacialVerificationState))]
        public async Task GetNextStep_ResolvesTheStateThatShowsTheBusinessState(BusinessState next, Type expected)
        {
            // Resolved proves that the repository reached the container; the type it asked for is
            // checked next.
            await Assert.ThrowsAsync<Resolved>(() => Repository(next).GetNextStepAsync());

            Assert.Equal(expected, _container.Requested);
        }

        [Fact]
        public async Task GetNextStep_RefusesABusinessStateNoStateShows()
        {
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => Repository(BusinessState.BindPribeRel).GetNextStepAsync());

            // A null here shows that the refusal came before any resolve.
            Assert.Null(_container.Requested);
        }

        private class Resolved : Exception
        {
        }

        private class FixedRules : IRulesEngine
        {
            private readonly BusinessState _next;

            public FixedRules(BusinessState next) => _next = next;

            public BusinessState FindNextState(IProcessInformation processInformation) => _next;

            /// <summary>
            /// Both rule queries return the one fixed state.
            /// </summary>
            public IEnumerable<BusinessState> AllStates(IProcessInformation processInformation) => new[] { _next };
        }

        /// <summary>Records the type asked for and stops there: building a real state takes half the app.</summary>
        private class RecordingContainer : IDependencyService
        {
            public Type Requested { get; private set; }

            public object Resolve(Type type)
            {
                Requested = type;
                throw new Resolved();
            }

            public bool Ready { get; set; }
            public void Reset() => throw new NotSupportedException();
            public bool IsLocked() => throw new NotSupportedException();
            public void Register<T>(T instance) => throw new NotSupportedException();
            public void RegisterCollection<T>(Type[] types) where T : class => throw new NotSupportedException();
            public void Register<T>(Func<T> factory, Scope scope = Scope.PerRequest) where T : class => throw new NotSupportedException();
            public void Register<I, T>(Scope scope = Scope.PerRequest) where T : I => throw new NotSupportedException();
            public void RegisterConditional<I, T>(string paramName, Scope scope = Scope.PerRequest) where T : I => throw new NotSupportedException();
            public T Resolve<T>() where T : class => throw new NotSupportedException();
        }
    }
}
