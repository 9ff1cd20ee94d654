/*
 * Dashboard variant that disables settings, shows help, and replaces the linked identity-strength
 * message with a plain status sentence chosen by the process status.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
    using Document;
    using Business.Contract.Common.Process;
    using Controls;
    using System.Collections.Generic;

    public class DefaultDashboardViewModel : DashboardViewModel
    {
        private readonly ProcessState _processStatus;

        /// <summary>
        /// A non-default process status gives "Your identity can't be verified"; the default value
        /// gives "Your identity is locked".
        /// </summary>
        public override string IdentityStrengthTitle =>
            _processStatus != default(ProcessState)
                ? "Your identity can't be verified"
                : "Your identity is locked";
        public override bool AllowSettings => false;
        public override bool ShowHelp => true;

        public DefaultDashboardViewModel(INavigationMediator navigationMediator, DashboardStep step, string firstName,
            IEnumerable<IDocument> documents, IdentityProofingInformation identityStrength, bool hasSystemIdentity,
            ProcessState processStatus) : base(
            navigationMediator, step, firstName, documents, identityStrength, hasSystemIdentity)
        {
            // The base constructor already read IdentityStrengthTitle while _processStatus was
            // still default, so the message is rebuilt here, now without a link, once the status
            // is known.
            _processStatus = processStatus;
            IdentityStrengthMessageText = HtmlLabelLinkActionControlBuilder.Init(IdentityStrengthTitle, CreateLocatorIdentifier("identityStrengthMessageText"))
                .Append(IdentityStrengthTitle)
                .Build();
        }
    }
}
