/*
 * Builds the intro screen for photo verification. It has a title, a help link, two intro lines,
 * three illustrated steps, a consent checkbox, and Start and Do this later buttons bound to the
 * step. Each step text exists in two forms: with markup for display, and stripped of tags with a
 * step prefix for the plain-text slot. Consent is the only entry in Inputs.
 */
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace pribeRel.Presentation.Contract.Steps.FacialVerificationIntro
{
    public class FacialVerificationIntroViewModel : FormViewModel
    {
        private const string TitleText = "Verify your photo";
        private const string IntroDescription1Text = "Take a selfie and we will verify your photo against your Australian Passport.";
        private const string IntroDescription2Text = "Completing this process will make your pribeRel identity more secure.";
        private const string ConsentText = "I consent for the Australian Passport Office to match my photo against my official record.";
        private const string Step1Description = "Find a well-lit area with a <b>plain background</b>.";
        private const string Step2Description = "<b>Remove</b> your glasses, hat or scarf, and move your hair away from your face.";
        private const string Step3Description = "Undergo a series of flashing screens for a few seconds to <b>capture your photo</b>.";
        private const string Step1ImageDescription = "Step 1";
        private const string Step2ImageDescription = "Step 2";
        private const string Step3ImageDescription = "Step 3";

        /// <summary>
        /// Instance field initializers cannot reference instance members, so these use the static
        /// helper with the constants. For example, Step1PlainText becomes "Step 1 Find a well-lit
        /// area with a plain background."
        /// </summary>
        public readonly string Step1PlainText = ConstructStepDescription(Step1ImageDescription, Step1Description);
        public readonly string Step2PlainText = ConstructStepDescription(Step2ImageDescription, Step2Description);
        public readonly string Step3PlainText = ConstructStepDescription(Step3ImageDescription, Step3Description);

        public override string ScreenName => "Instructions to verify your photo";
        public LabelControl Title { get; }
        public LabelledLinkButtonControl HelpButton { get; }
        public LabelControl IntroDescription1 { get; }
        public LabelControl IntroDescription2 { get; }
        public LabelledResourceImageControl Step1Container { get; }
        public LabelledResourceImageControl Step2Container { get; }
        public LabelledResourceImageControl Step3Container { get; }
        public ConsentInput ConsentCheckBox { get; }
        public LabelledButtonControl StartButton { get; }
        public LabelledButtonControl StartButtonWithoutAction { get; }
        public CommandControl PerformScan { get; }
        public LabelledButtonControl DoThisLaterButton { get; }

        protected override string StepName { get; } = "verifyyourphoto";

        public FacialVerificationIntroViewModel(INavigationMediator navigationMediator, FacialVerificationIntroStep step) : base(navigationMediator)
        {
            Title = new LabelControl(TitleText, CreateLocatorIdentifier("title"));
            // The description names the help page without its protocol prefix.
            HelpButton = new LabelledLinkButtonControl(navigationMediator, step.OnHelpClicked, "Help", CreateLocatorIdentifier("ineedhelp"),
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifymyphoto")} in browser");
            IntroDescription1 = new LabelControl(IntroDescription1Text, CreateLocatorIdentifier("description1"));
            IntroDescription2 = new LabelControl(IntroDescription2Text, CreateLocatorIdentifier("description2"));
            // Each container pairs an image resource with the marked-up text and its plain
            // version, each under its own locator.
            Step1Container = new LabelledResourceImageControl(
                new ResourceImageControl("step1", CreateLocatorIdentifier("step1"), Step1ImageDescription),
                Step1Description,
                Step1PlainText,
                CreateLocatorIdentifier("step1.description"));
            Step2Container = new LabelledResourceImageControl(
                new ResourceImageControl("step2", CreateLocatorIdentifier("step2"), Step2ImageDescription),
                Step2Description,
                Step2PlainText,
                CreateLocatorIdentifier("step2.description"));
            Step3Container = new LabelledResourceImageControl(
                new ResourceImageControl("step3", CreateLocatorIdentifier("step3"), Step3ImageDescription),
                Step3Description,
                Step3PlainText,
                CreateLocatorIdentifier("step3.description"));
            // Consent starts unticked.
            ConsentCheckBox = new ConsentInput(ConsentText, CreateLocatorIdentifier("consent"), false, InputMetaData.Consent);
            StartButton = new LabelledButtonControl(navigationMediator, step.StartVerification, "Start", CreateLocatorIdentifier("start"), "Begins liveness process");
            DoThisLaterButton = new LabelledButtonControl(navigationMediator, step.SaveForLater, "Do this later", CreateLocatorIdentifier("dothislater"), "Saves for later");

            // Only consent goes into Inputs; the buttons are controls, not inputs.
            Inputs = new List<IInput>
            {
               ConsentCheckBox,
            };
        }

        /// <summary>
        /// Defers to the base ResetForm, with Inputs holding only consent.
        /// </summary>
        public override void Reset() => ResetForm();

        /// <summary>
        /// Removes each tag with a non-greedy pattern, so text between tags survives. For example,
        /// "&lt;b&gt;Remove&lt;/b&gt; your glasses" becomes "Remove your glasses", while a greedy
        /// "&lt;.*&gt;" would delete everything from the first "&lt;" to the last "&gt;". The step
        /// label and a space are then prefixed.
        /// </summary>
        private static string ConstructStepDescription(string step, string description) => step + " " + Regex.Replace(description, "<.*?>", string.Empty);
    }
}
