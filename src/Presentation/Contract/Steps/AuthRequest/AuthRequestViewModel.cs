/*
 * Builds the screen for answering a login request: an icon, a title, a description, either a
 * reference-code label or a 4-character code entry, and accept and decline buttons that call the
 * step's OnAccept and OnReject. The validateCode flag, fixed at construction, picks one of two
 * modes. In one the user types a code into CodeEntry; in the other the reference code is shown for
 * the user to match. IsValid follows the same flag, so the form's input checks run only in the
 * typing mode.
 */
using System.Collections.Generic;
using EnsureThat;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.AuthRequest
{
    public class AuthRequestViewModel : FormViewModel
    {
        protected override string StepName { get; } = "alert";

        public override string ScreenName => "Login request screen";

        /// <summary>
        /// Returns the length of the constructor's reference code. The constructor rejects null,
        /// empty and whitespace-only codes, so this is at least 1.
        /// </summary>
        public int AuthRequestLength
        {
            get { return _referenceCode.Length; }
        }

        private readonly string _referenceCode;
        private readonly bool _validateCode;

        public ResourceImageControl InfoIcon { get; }
        public LabelControl Title { get; }
        public LabelControl Description { get; }
        public CodeInput CodeEntry { get; }
        public LabelControl CodeLabel { get; }
        public LabelledButtonControl AcceptButton { get; }
        public LabelledButtonControl DeclineButton { get; }

        public AuthRequestViewModel(INavigationMediator navigationMediator, IAuthRequestStep step, string referenceCode, bool validateCode) : base(navigationMediator)
        {
            // EnsureThat throws here, before any field is set, for a null, empty or all-whitespace
            // code.
            EnsureArg.IsNotNullOrWhiteSpace(referenceCode, nameof(referenceCode));
            _referenceCode = referenceCode;
            _validateCode = validateCode;

            InfoIcon = new ResourceImageControl(CreateLocatorIdentifier("infoicon"), "Info alert");
            Title = new LabelControl("Login request", CreateLocatorIdentifier("title"));

            CodeLabel = new LabelControl("Reference Code", CreateLocatorIdentifier("code.label"));
            // The 4 here matches the "4-digit" wording shown in typing mode.
            CodeEntry = new CodeInput("Verification code", CreateLocatorIdentifier("code"), 4, InputMetaData.VerificationCode);
            AcceptButton = new LabelledButtonControl(
                navigationMediator,
                step.OnAccept,
                "Accept",
                CreateLocatorIdentifier("accept"),
                "Accepts login request");
            DeclineButton = new LabelledButtonControl(
                navigationMediator,
                step.OnReject,
                "Decline",
                CreateLocatorIdentifier("decline"),
                "Declines login request");

            
            // Exactly one of CodeLabel and CodeEntry ends up visible. Example: validateCode false
            // with code "AB12" shows "AB12" in CodeLabel and hides the entry.
            if (validateCode)
            {
                Description = new LabelControl("Enter the 4-digit code", CreateLocatorIdentifier("description"));
                CodeLabel.Visible = false;
                CodeEntry.Visible = true;
            }
            else
            {
                Description = new LabelControl("Match the code to login", CreateLocatorIdentifier("description"));
                CodeLabel.Label = _referenceCode;
                CodeLabel.Visible = true;
                CodeEntry.Visible = false;
            }

            // CodeEntry is listed even when it is hidden; IsValid then skips the base checks, so
            // the empty hidden entry does not block the form.
            Inputs = new List<IInput> {CodeEntry};
        }

        /// <summary>
        /// Example: with validateCode false this returns true without looking at CodeEntry; with
        /// true it returns whatever base.IsValid reports.
        /// </summary>
        public override bool IsValid()
        {
            return !_validateCode || base.IsValid();
        }
    }
}
