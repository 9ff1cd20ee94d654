/*
 * Builds the change-password form: current, new and confirmation password inputs, in that order in
 * Inputs, a title bar, header and description label, an Update button bound to the step's OnNext
 * and a back-icon Close button bound to OnBack.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Inputs.Password;

namespace pribeRel.Presentation.Contract.Steps.ChangePassword
{
    public class ChangePasswordViewModel : FormViewModel
    {
        private const string TitleLabel = "Change password";
        private const string HeaderLabel = "Change your password";
        /// <summary>
        /// Public and writable; it is read only when a view model is constructed, into
        /// _description, so changing it later does not alter text already built.
        /// </summary>
        public static int MinLengthPassword = 10;

        protected override string StepName => "changepassword";

        public PasswordExistingEntryInput CurrentPassword { get; }
        public PasswordEntryInput NewPassword { get; }
        public PasswordConfirmEntryInput ConfirmNewPassword { get; }

        public LabelControl ScreenBar { get; }
        public LabelControl Header { get; }
        public LabelControl Description { get; }

        public LabelledButtonControl NextButton { get; }
        public IconButtonControl CancelButton { get; }

        /// <summary>
        /// This field initializer runs before the constructor body, so Description below can use
        /// it; with the default of 10 the text reads "It must be 10 or more characters...".
        /// </summary>
        private readonly string _description =
            $"It must be {MinLengthPassword} or more characters with uppercase, lowercase and either a number or " +
            $"special character.";

        public ChangePasswordViewModel(INavigationMediator navigationMediator, IChangePasswordStep step) : base(navigationMediator)
        {
            CurrentPassword = new PasswordExistingEntryInput("Current password", CreateLocatorIdentifier("currentpassword"), "Enter current password");
            NewPassword = new PasswordEntryInput("New password", CreateLocatorIdentifier("newpassword"), "Enter new password");
            // NewPassword is created first because the confirmation input is handed that instance.
            ConfirmNewPassword = new PasswordConfirmEntryInput("Confirm password", CreateLocatorIdentifier("confirmpassword"), NewPassword);

            Inputs = new List<IInput>
            {
                CurrentPassword,
                NewPassword,
                ConfirmNewPassword
            };

            ScreenBar = new LabelControl(TitleLabel, CreateLocatorIdentifier("title"));
            Header = new LabelControl(HeaderLabel, CreateLocatorIdentifier("changeyourpassword"));
            Description = new LabelControl(_description, CreateLocatorIdentifier("description"));
            NextButton = new LabelledButtonControl(navigationMediator, step.OnNext, "Update", CreateLocatorIdentifier("update"), "Updates password");
            CancelButton = new IconButtonControl(navigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"),  "Close", "Closes screen");
        }
    }
}
