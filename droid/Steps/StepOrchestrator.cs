/*
 * Maps a presentation-layer step to the Android Intent that shows it. Browse and store steps
 * become ACTION_VIEW intents started in a new task: one for the step's URL and one for this app's
 * store page. Every other step goes through a long chain of type tests that picks an activity
 * class. That class is wrapped in an explicit intent that also carries the target class name and
 * the caller's class name as extras. On a virtual device, three OCR intro steps map to mock
 * activities instead of the real ones. The liveness step's activity type comes from an instance
 * resolved once at construction through the dependency service.
 */
using System;
using Android.Content;
using Net = Android.Net;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Presentation.Contract.Steps.AccountSetup;
using pribeRel.Droid.Steps.AccountSetup;
using pribeRel.Droid.Steps.DeadEnd;
using pribeRel.Presentation.Contract.Steps.DeadEnd;
using pribeRel.Droid.Steps.OnBoarding;
using pribeRel.Presentation.Contract.Steps.OnBoarding;
using pribeRel.Droid.Steps.TermsAndConditions;
using pribeRel.Presentation.Contract.Steps.TermsAndConditions;
using pribeRel.Presentation.Contract.Steps.CaptureEmail;
using pribeRel.Droid.Steps.CaptureEmail;
using pribeRel.Presentation.Contract.Steps.CaptureEmailVerification;
using pribeRel.Droid.Steps.VerifyEmail;
using pribeRel.Presentation.Contract.Steps.SecureYourAccount;
using pribeRel.Droid.Steps.SecureAccount;
using pribeRel.Presentation.Contract.Steps.CapturePassword;
using pribeRel.Droid.Steps.CapturePassword;
using pribeRel.Contract.Steps.CapturePersonalDetails;
using pribeRel.Droid.Steps.CapturePersonalDetails;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Droid.Steps.Authenticate;
using pribeRel.Presentation.Contract.Steps.Passport;
using pribeRel.Droid.Steps.Passport;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using pribeRel.Droid.Steps.DriverLicence;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Droid.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.MedicareCard;
using pribeRel.Presentation.Contract.Steps.Medicare;
using pribeRel.Droid.Steps.Medicare;
using pribeRel.Presentation.Contract.Steps.Linking.Document;
using pribeRel.Droid.Steps.Marriage;
using pribeRel.Presentation.Contract.Steps.Settings;
using pribeRel.Droid.Steps.Settings;
using pribeRel.Presentation.Contract.Steps.About;
using pribeRel.Droid.Steps.About;
using pribeRel.Presentation.Contract.Steps.AuthRequest;
using pribeRel.Droid.Steps.AuthRequest;
using pribeRel.Presentation.Contract.Steps.AccountDetails;
using pribeRel.Droid.Steps.AccountDetails;
using pribeRel.Presentation.Contract.Steps.Tutorial;
using pribeRel.Droid.Steps.Tutorial;
using pribeRel.Presentation.Contract.Steps.ChangePassword;
using pribeRel.Droid.Steps.ChangePassword;
using pribeRel.Presentation.Contract.Steps.Loading;
using pribeRel.Droid.Steps.Launch;
using pribeRel.Presentation.Contract.Steps.OCR;
using pribeRel.Droid.Steps.OCR;
using pribeRel.Application.Launcher.Contract;
using pribeRel.Presentation.Contract.Steps.Browse;
using pribeRel.Presentation.Contract.Steps.Store;
using Environment = Android.OS.Environment;
using AndroidX.AppCompat.App;
using pribeRel.Presentation.Contract.Steps.BirthCertificate;
using pribeRel.Droid.Steps.BirthCertificate;
using pribeRel.Presentation.Contract.Steps.Linking;
using pribeRel.Presentation.Contract.Steps.CitizenshipCertificate;
using pribeRel.Droid.Steps.CitizenshipCertificate;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;
using pribeRel.Droid.Steps.CaptureUpdateEmail;
using pribeRel.Droid.Steps.LinkingDocument;
using pribeRel.Presentation.Contract.Steps.AustralianVisa;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using pribeRel.Presentation.Contract.Steps.FacialVerificationReviewPhoto;
using pribeRel.Droid.Steps.FacialVerificationIntro;
using Android.OS;
using iProov;
using pribeRel.Presentation.Contract.Steps.Connection;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Droid.Views.Alert;
using pribeRel.Droid.Steps.ImmiCard;
using pribeRel.Presentation.Contract.Steps.ImmiCard;

namespace pribeRel.Droid.Steps
{
    /// <summary>
    /// Callers get intents through the virtual GetActivity. Every field is readonly, so the mapping
    /// does not change after construction.
    /// </summary>
    public class StepOrchestrator
    {
        private readonly IStepRepository _repository;
        /// <summary>
        /// Read only after a cast to Configuration.DeviceInfo. Any other implementation, or null,
        /// makes the virtual-device test come out false, so the real OCR intro activities are
        /// chosen.
        /// </summary>
        private readonly IDeviceInfo _deviceInfo;
        private readonly FacialVerificationCaptureActivity _facialVerificationCaptureActivity;

        /// <summary>
        /// The dependency service is used only inside this constructor and is not stored.
        /// </summary>
        public StepOrchestrator(IStepRepository repository, IDependencyService dependencyService,
            IDeviceInfo deviceInfo)
        {
            this._repository = repository;
            _deviceInfo = deviceInfo;
            // Resolved once here. Only its runtime type is used, as the activity class for the
            // liveness step, so that mapping follows whichever implementation the dependency
            // service supplies.
            _facialVerificationCaptureActivity = dependencyService.Resolve<FacialVerificationCaptureActivity>();
        }


        /// <summary>
        /// Subclasses can override this to change how steps map to intents; the base version hands
        /// the step straight to GetIntentForStep unchanged.
        /// </summary>
        public virtual Intent GetActivity(Context context, IStep newStep)
        {
            return GetIntentForStep(context, newStep);
        }

        /// <summary>
        /// Browse and store steps are tested before the activity lookup, because they produce
        /// ACTION_VIEW intents for other apps rather than an explicit intent for one of this app's
        /// activities.
        /// </summary>
        private Intent GetIntentForStep(Context context, IStep step)
        {
            // The cast assumes a browse step's view model is a BrowseViewModel; any other view
            // model throws InvalidCastException. A blank URL throws from CreateBrowserIntent.
            if (step is IBrowseStep)
                return CreateBrowserIntent(((BrowseViewModel)step.ViewModel).Url);
            else if (step is INavigateToStoreStep)
                return NavigateToPlayStore(context);

            // For all remaining steps the intent is explicit: it names the activity class chosen
            // by GetTypeForStep.
            var type = GetTypeForStep(step);
            var intent = new Intent(context, type);
            // Records the full name of the target activity class as an extra under the
            // component-name key.
            intent.PutExtra("android.intent.extra.COMPONENT_NAME", type.FullName);
            // Records the full class name of the context that asked for the intent, under the
            // referrer key.
            intent.PutExtra("android.intent.extra.REFERRER_NAME", context.GetType().FullName);
            return intent;
        }

        /// <summary>
        /// Tests run top to bottom and the first match wins. A step that satisfies several tests
        /// gets the activity of the earliest one, for example a class that implements two step
        /// interfaces. Adding a mapping above existing ones can therefore change which activity an
        /// existing step opens. Browse, store, connection and identity-strength popup steps give
        /// null. Any step type not listed throws NotImplementedException with the step's full type
        /// name.
        /// </summary>
        private Type GetTypeForStep(IStep step)
        {
            // Interface tests and concrete-class tests are mixed in one chain. A concrete class
            // placed below an interface that it implements can never be reached through its own
            // branch.
            if (step is IAccountSetupStep)
                return typeof(AccountSetupActivity);
            else if (step is IOnBoardingStep)
                return typeof(OnBoardingActivity);
            else if (step is ITermsAndConditionsStep)
                return typeof(TermsAndConditionsActivity);
            else if (step is ICaptureEmailStep)
                return typeof(CaptureEmailActivity);
            else if (step is ICaptureEmailVerificationStep)
                return typeof(VerifyEmailActivity);
            else if (step is ISecureYourAccountStep)
                return typeof(SecureAccountActivity);
            else if (step is ICapturePasswordStep)
                return typeof(CapturePasswordActivity);
            else if (step is CapturePasswordWithBiometricStep)
                return typeof(CapturePasswordWithBiometricActivity);
            else if (step is ICapturePersonalDetailsStep)
                return typeof(CapturePersonalDetailsActivity);
            else if (step is IAuthenticateStep)
                return typeof(AuthenticateActivity);
            else if (step is IDeadEndStep)
                return typeof(DeadEndActivity);
            else if (step is DashboardStep)
                return typeof(DashboardActivity);
            else if (step is IPassportOCRIntroStep)
                if ((this._deviceInfo as Configuration.DeviceInfo)?.IsVirtualDevice == true)
                    return typeof(MockPassportOCRIntroActivity);
                else
                    return typeof(PassportOCRIntroActivity);
            else if (step is PassportDocumentManualEditStep)
                return typeof(CapturePassportDetailsActivity);
            else if (step is PassportDocumentOCREditStep)
                return typeof(OCRPassportDetailsActivity);
            else if (step is PassportDocumentReviewStep)
                return typeof(OCRReviewPassportActivity);
            else if (step is IDriverLicenceOCRIntroStep)
                if ((this._deviceInfo as Configuration.DeviceInfo)?.IsVirtualDevice == true)
                    return typeof(MockDriverLicenceIntroActivity);
                else
                    return typeof(DriverLicenceIntroActivity);
            else if (step is DriverLicenceDocumentManualEditStep)
                return typeof(CaptureDriverLicenceDetailsActivity);
            else if (step is DriverLicenceDocumentOCREditStep)
                return typeof(OCRDriverLicenceDetailsActivity);
            else if (step is DriverLicenceDocumentReviewStep)
                return typeof(OCRReviewDriverLicenceActivity);
            else if (step is IMedicareOcrIntroStep)
                if ((this._deviceInfo as Configuration.DeviceInfo)?.IsVirtualDevice == true)
                    return typeof(MockMedicareOCRIntroActivity);
                else
                    return typeof(MedicareOCRIntroActivity);
            else if (step is MarriageCertificateDocumentManualEditStep)
                return typeof(CaptureMarriageCertificateDetailsActivity);
            else if (step is MedicareDocumentManualEditStep)
                return typeof(CaptureMedicareCardDetailsActivity);
            else if (step is MedicareDocumentReviewStep)
                return typeof(OCRReviewMedicareActivity);
            else if (step is MedicareDocumentOCREditStep)
                return typeof(OCRMedicareCardDetailsActivity);
            else if (step is ISettingsStep)
                return typeof(SettingsActivity);
            else if (step is IAboutStep)
                return typeof(AboutActivity);
            else if (step is IAuthRequestStep)
                return typeof(AuthRequestActivity);
            else if (step is IAccountDetailsStep)
                return typeof(AccountDetailsActivity);
            else if (step is ITutorialStep)
                return typeof(TutorialActivity);
            else if (step is IChangePasswordStep)
                return typeof(ChangePasswordActivity);
            else if (step is ILauncherStep)
                return typeof(LauncherStepActivity);
            else if (step is IOCRResultStep)
                return typeof(OCRResultActivity);
            else if (step is ICaptureBirthCertificateDetailsStep)
                return typeof(CaptureBirthCertificateDetailsActivity);
            else if (step is AlertStep)
                return typeof(AlertComponentActivity);
            else if (step is ILoginStep)
                return typeof(LoginActivity);
            else if (step is LinkingDocumentIntroStep)
                return typeof(LinkingDocumentActivity);
            else if (step is ChangeOfNameCertificateDocumentManualEditStep)
                return typeof(ChangeOfNameCertificate.ChangeOfNameCertificateActivity);
            else if (step is CitizenshipCertificateDocumentManualEditStep)
                return typeof(CaptureCitizenshipCertificateDetailsManuallyActivity);
            else if (step is CaptureAustralianVisaDetailsStep)
                return typeof(Steps.AustralianVisa.CaptureAustralainVisaDetailsManuallyActivity);
            else if (step is ImmiCardManualEditStep)
                return typeof(CaptureImmiCardDetailsActivity);
            else if (step is UpdateEmailDetailsStep)
                return typeof(CaptureUpdateEmailActivity);
            else if (step is VerifyUpdateEmailDetailsStep)
                return typeof(CaptureVerifyUpdateEmailActivity);
            else if (step is FacialVerificationIntroStep)
                return typeof(FacialVerificationIntroActivity);
            else if (step is FacialVerificationLivenessStep)
                return this._facialVerificationCaptureActivity.GetType();
            else if (step is FacialVerificationReviewPhotoStep)
                return typeof(FacialVerificationReviewPhotoActivity);
            else if (step is IBrowseStep || step is INavigateToStoreStep 
                || step is ConnectionStep   || step is IdentityStrengthMessagePopupStep)
                return null;
            else
                throw new NotImplementedException(step.GetType().FullName);
        }
        /// <summary>
        /// Builds an ACTION_VIEW intent for an external URL, so whichever installed app handles
        /// that URI opens it.
        /// </summary>
        private Intent CreateBrowserIntent(string url)
        {
            // Null, empty and whitespace-only URLs are all rejected with ArgumentNullException
            // naming the url parameter.
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentNullException("url");

            // Net is an alias for Android.Net, so this is Android's Uri type rather than
            // System.Uri.
            var browserIntent = new Intent(Intent.ActionView, Net.Uri.Parse(url));
            // NewTask runs the viewer in its own task. Android also requires this flag when an
            // activity is started from a context that is not an activity.
            browserIntent.AddFlags(ActivityFlags.NewTask);
            return browserIntent;
        }
        /// <summary>
        /// Builds an ACTION_VIEW intent for the store listing of the running app, identified by the
        /// context's package name.
        /// </summary>
        private Intent NavigateToPlayStore(Context context)
        {
            var storeIntent = new Intent(Intent.ActionView, Net.Uri.Parse("market://details?id=" + context.PackageName));
            storeIntent.AddFlags(ActivityFlags.NewTask);
            return storeIntent;
        }
    }
}
