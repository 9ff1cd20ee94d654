using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Rules;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business
{
    /// <inheritdoc />
    /// <summary>
    /// Picks the next business state from the process information: the rules are evaluated in order of
    /// precedence and the first satisfied rule gives the state.
    /// </summary>
    public class RulesEngine : IRulesEngine
    {
        /// <summary>
        /// Order is precedence. FindNextState takes the first satisfied rule, so moving a rule
        /// changes which state wins.
        /// </summary>
        private readonly IEnumerable<IRule> _rules;

        /// <summary>
        /// Built once for each engine, and every link rule shares the one URI service.
        /// </summary>
        public RulesEngine(IUriService uriService)
        {
            _rules = new List<IRule>
            {
                // a required upgrade stops the app whatever else holds
                new VersionUpgradeStateRule(),
                // an expired authentication ends the session before the process is looked at
                new LogoutRule(),
                // a locked or unverifiable process can go no further
                new DashboardDisabledStateRule(),
                // explicit bind is the only way left
                new BindingFailedRule(uriService),
                // a document just submitted started a name linking process
                new InProcessLinkingStateRule(uriService),
                // a passport just verified is followed by the facial verification
                new InProcessFVSStateRule(uriService),
                // the registration steps, in the order they come
                new CaptureEmailStateRule(uriService),
                new EmailVerificationStateRule(uriService),
                new PersonalDetailsStateRule(uriService),
                // the dashboard, from which the documents below are chosen
                new DashboardStateRule(uriService),
                // the options the dashboard and the linking process list
                new PassportStateRule(uriService),
                new DriverLicenceStateRule(uriService),
                new BirthCertificateStateRule(uriService),
                new MedicareStateRule(uriService),
                new AustralianVisaStateRule(uriService),
                new ImmiCardStateRule(uriService),
                new CitizenshipCertificateStateRule(uriService),
                new FVSStateRule(uriService),
                new LinkingStateRule(uriService),
                new MarriageCertificateStateRule(uriService),
                new ChangeOfNameStateRule(uriService),
                new ExplicitBindStateRule(uriService)
            };
        }

        /// <inheritdoc />
        /// <remarks>When no rule is satisfied, the default dashboard.</remarks>
        public BusinessState FindNextState(IProcessInformation processInformation)
        {
            // FirstOrDefault stops at the first match, so the rules after it are never evaluated
            // on this call.
            var rule = _rules.FirstOrDefault(r => r.Specification.IsSatisfiedBy(processInformation));

            // When no rule is satisfied, for example because there are links but none match, the
            // result falls back to Dashboard.
            return rule?.BusinessState ?? BusinessState.Dashboard;
        }

        /// <inheritdoc />
        public IEnumerable<BusinessState> AllStates(IProcessInformation processInformation)
        {
            // This gives one entry per satisfied rule, in list order. Unlike FindNextState, rules
            // placed after the dashboard rule still appear here when their links are offered.
            return _rules
                .Where(r => r.Specification.IsSatisfiedBy(processInformation))
                .Select(r => r.BusinessState)
                .ToList();
        }
    }
}
