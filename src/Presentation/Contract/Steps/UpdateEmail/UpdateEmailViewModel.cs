/*
 * Builds the screen where the user enters a new email address: labels, the NewEmail input and two
 * buttons whose actions are the step's OnBack and OnSubmit, so the step decides what happens next.
 * Every control gets its locator from CreateLocatorIdentifier with a short suffix. Only NewEmail
 * is placed in Inputs, the list the form base class keeps.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public class UpdateEmailViewModel : FormViewModel
    {
        private const string DescriptionText = "Enter a new email address where you have ongoing access. We will send a code to verify it.";

        protected override string StepName => "changeemail";

        public override string ScreenName => "Change email screen";

        public IconButtonControl Back { get; }
        public LabelControl ScreenBarHeader { get; }
        public LabelControl Title { get; }
        public LabelControl Description { get; }
        public NewEmailInput NewEmail { get; }
        public LabelledButtonControl Submit { get; }

        /// <summary>
        /// step must not be null, because its methods are bound here as button actions.
        /// </summary>
        public UpdateEmailViewModel(INavigationMediator navigationMediator, UpdateEmailDetailsStep step) : base(navigationMediator)
        {
            Back = new IconButtonControl(
                navigationMediator,
                step.OnBack,
                ButtonIconType.BackIcon,
                CreateLocatorIdentifier("back"),
                "Back",
                "Returns back");

            ScreenBarHeader = new LabelControl("Change email", CreateLocatorIdentifier("title"));
            Title = new LabelControl("New email address", CreateLocatorIdentifier("heading"));
            Description = new LabelControl(DescriptionText, CreateLocatorIdentifier("description"));
            NewEmail = new NewEmailInput(CreateLocatorIdentifier("newemail"));

            Submit = new LabelledButtonControl(
                navigationMediator,
                step.OnSubmit,
                "Get code",
                CreateLocatorIdentifier("getcode"),
                "Sends code");

            // Inputs is the form's list of inputs; the labels and buttons are not in it.
            Inputs = new List<IInput> { NewEmail };
        }

        /// <summary>
        /// Clears the form through ResetForm; the labels and buttons stay as they were built.
        /// </summary>
        public override void Reset()
        {
            ResetForm();
        }
    }
}
