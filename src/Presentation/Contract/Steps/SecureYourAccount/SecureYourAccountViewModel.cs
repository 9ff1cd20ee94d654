/*
 * The screen that offers to turn on biometric login. The BiometricType chooses the image, from
 * Description().Image, along with the description text and the label of the next button. The next
 * button calls step.OnNext and "Not now" calls step.OnNotNow. IsValid always returns true.
 */
using pribeRel.Presentation.Contract.Controls;
using System;

namespace pribeRel.Presentation.Contract.Steps.SecureYourAccount
{
    public class SecureYourAccountViewModel : ApplicationViewModelBase
    {
        const string Title = "Secure your device";

        /// <summary>
        /// These descriptions are HTML fragments. The fingerprint text built in GetDescription also
        /// uses br tags and appends the type's disclaimer.
        /// </summary>
        const string FaceIdDescriptionMessage = "<p>Make it easier to login using Face ID</p>";
        const string GenericDescriptionMessage = "<p>Make it easier to login using biometrics</p>";
        const string TouchIdDescriptionMessage = "<p>Make it easier to login using Touch ID.</p><br /> <p>If you turn on Touch ID you accept that others can use your pribeRel if you store their fingerprint.";
        const string FaceIDNextStepButtonLabel = "Turn on Face ID";
        const string GenericNextStepButtonLabel = "Turn on biometric";
        const string TouchIdNextStepButtonLabel = "Turn on Touch ID";
        const string FingerPrintNextStepButtonLabel = "Turn on fingerprint";

        public ResourceImageControl ImageControl { get; }
        public LabelControl TitleControl { get; }
        public LabelControl DescriptionControl { get; }
        public LabelledButtonControl NextStepsButton { get; }
        public LabelledButtonControl NotNowButton { get; }

        protected override string StepName => "registration.secureyourdevice";

        public SecureYourAccountViewModel(INavigationMediator navigationMediator, ISecureYourAccountStep step, BiometricType biometricType)
            : base(navigationMediator)
        {
            // Title is passed again as the image's last argument.
            ImageControl = new ResourceImageControl(biometricType.Description().Image, CreateLocatorIdentifier("image"), Title);

            TitleControl = new LabelControl(Title, CreateLocatorIdentifier("heading"));

            DescriptionControl = new LabelControl(GetDescription(biometricType), CreateLocatorIdentifier("description"));

            // The locator suffix "turnontouchid" is used for every biometric type, not only Touch.
            NextStepsButton = new LabelledButtonControl(
                navigationMediator,
                step.OnNext,
                GetNextStepButtonLabel(biometricType),
                CreateLocatorIdentifier("turnontouchid"),
                "Enables biometric");

            NotNowButton = new LabelledButtonControl(
                navigationMediator,
                step.OnNotNow,
                "Not now",
                CreateLocatorIdentifier("notnow"),
                "Disables biometric");
        }

        /// <summary>
        /// Maps Face, Touch, FingerPrint and Generic to their labels and throws
        /// NotSupportedException for any other value, for example BiometricType.None. So the
        /// constructor throws for such a type, after GetDescription has already run.
        /// </summary>
        private string GetNextStepButtonLabel(BiometricType biometricType)
        {
            switch (biometricType)
            {
                case BiometricType.Face:
                    return FaceIDNextStepButtonLabel;
                case BiometricType.Touch:
                    return TouchIdNextStepButtonLabel;
                case BiometricType.FingerPrint:
                    return FingerPrintNextStepButtonLabel;
                case BiometricType.Generic:
                    return GenericNextStepButtonLabel;
                default:
                    throw new NotSupportedException($"Biometric type not supported : {biometricType.ToString()}");
            }
        }

        /// <summary>
        /// Unlike the label lookup, this method returns an empty string for an unlisted type
        /// instead of throwing. FingerPrint is the only case built at runtime, from
        /// Description().Disclaimer.
        /// </summary>
        private static string GetDescription(BiometricType biometricType)
        {
            switch (biometricType)
            {
                case BiometricType.Face:
                    return FaceIdDescriptionMessage;
                case BiometricType.Touch:
                    return TouchIdDescriptionMessage;
                case BiometricType.FingerPrint:
                    return $"Make it easier to login using your fingerprint.<br><br>{biometricType.Description().Disclaimer}";
                case BiometricType.Generic:
                    return GenericDescriptionMessage;
                default:
                    return "";
            }
        }

        /// <summary>
        /// This screen has no inputs to check, so it always counts as valid.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
    }
}
