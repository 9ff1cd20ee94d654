/*
 * Base for document-scanning step screens. It shows an intro pager, and when the scan button is
 * tapped it makes sure camera permission is granted before a subclass launches the OCR SDK.
 * Permission handling mixes the system request dialog, an in-app rationale dialog and a shortcut
 * to the app's settings page, using shared preferences to remember each permission's last result.
 * The SDK's answer returns through OnActivityResult, where result codes and the deserialised
 * status code choose between the details page, an error page or staying on this screen. Subclasses
 * supply launching, deserialisation and navigation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Steps.HelpOverlay;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Log.Contract;
using pribeRel.Presentation.Contract.Steps.OCR;
using pribeRel.Services.Dependency.Contract;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using pribeRel.Core.Exceptions;
using Xamarin.Essentials;

namespace pribeRel.Droid.Steps
{
    public abstract class OCRStepActivity<V> : StepActivity<V> where V : OCRResponseViewModel
    {
        protected ViewPager ViewPager { get; private set; }
        protected TabLayout PageIndicator { get; private set; }
        protected Button NextButton { get; set; }
        private TextView ActionBarTextField;
        private RelativeLayout ScreenBarTitle;
        private Button EnterManuallyButton;
        private ImageView documentImage;
        private TextView documentNameLabel;
        private TextView documentDesciptionLabel;

        /// <summary>
        /// Request code passed to RequestPermissions; on a denial, OnRequestPermissionsResult
        /// retries only for this code and leaves the screen for any other.
        /// </summary>
        private const int PermissionsRequestCode = 15;

        /// <summary>
        /// Custom result codes the OCR activity can return besides Ok and Canceled;
        /// OnActivityResult casts them to Result to match them.
        /// </summary>
        private const int ScanSuccessResultCode = 200;
        private const int CameraAccessErrorResultCode = 300;
        private const int BadResolutionErrorResultCode = 310;

        /// <summary>
        /// Each required permission maps to a two-item array of rationale title and message used by
        /// the dialogs; only the camera is listed here.
        /// </summary>
        private readonly Dictionary<string, string[]> RequiredPermissions = new Dictionary<string, string[]> { { Android.Manifest.Permission.Camera, new[] { "Camera permission", $"pribeRel requires access to the camera for document scanning." } } };

        /// <summary>
        /// Fetched anew on each access; the file holds one entry per permission name, holding the
        /// name of the last Permission result received for it.
        /// </summary>
        private ISharedPreferences SharedPreference => GetSharedPreferences("pribeRel-preferences", FileCreationMode.Private);

        private IDependencyService DependencyService => ((BaseApplication)Application).DependencyService;

        protected abstract void NavigateToDetailsPage(OCRResponseModel ocrObject);

        protected abstract void NavigateToErrorPage(Exception exception);

        protected abstract void NavigateToErrorPage(OCRErrorCode resultCode);

        /// <summary>
        /// Called once the permission checks pass, either directly or from the permission result
        /// callback.
        /// </summary>
        protected abstract void LaunchOCRSDK();

        /// <summary>
        /// A null return is treated as an empty result and keeps this screen open.
        /// </summary>
        protected abstract OCRResponseModel DeserialiseResponseFromData(Intent data);

        protected override void OnViewModelLoaded()
        {
            // The layout must be set before any FindViewById call below, or every lookup returns
            // null.
            SetContentView(Resource.Layout.activity_ocr_step);

            SetActionBar(Resource.Id.ocr_step_toolbar, Resource.Style.Theme_pribeRelNonBrandingTheme_NoActionBar);
            BackButton = FindViewById<ImageButton>(Resource.Id.backButton);
            ActionBarTextField = FindViewById<TextView>(Resource.Id.textView);
            ScreenBarTitle = FindViewById<RelativeLayout>(Resource.Id.screenBarTitleCentered);

            NextButton = FindViewById<Button>(Resource.Id.startButton);
            EnterManuallyButton = FindViewById<Button>(Resource.Id.enterManuallyButton);

            ViewPager = FindViewById<ViewPager>(Resource.Id.viewPager);
            OcrIntroPageAdapter adapter = new OcrIntroPageAdapter(ViewModel.Pages);
            ViewPager.Adapter = adapter;
            PageIndicator = FindViewById<TabLayout>(Resource.Id.pageIndicator);
            PageIndicator.SetupWithViewPager(ViewPager, true);
            // The indicator is wired to the pager but kept hidden.
            PageIndicator.Visibility = ViewStates.Gone;

            // The document image and labels live inside a pager page, so they are found and bound
            // only when the adapter creates that page's view; until then these fields stay null.
            adapter.OnViewInstantiated = v =>
            {
                documentImage = v.FindViewById<ImageView>(Resource.Id.documentImage);
                documentNameLabel = v.FindViewById<TextView>(Resource.Id.documentNameLabel);
                documentDesciptionLabel = v.FindViewById<TextView>(Resource.Id.documentDescriptionLabel);
                Bind(ViewModel.DocumentImage, documentImage);
                Bind(ViewModel.NameLabel, documentNameLabel);
                Bind(ViewModel.DescriptionLabel, documentDesciptionLabel);

                ViewPager.ImportantForAccessibility = ImportantForAccessibility.No;
            };
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Paired with the removal in OnBindingsDetached, so reattaching bindings does not add
            // a second click handler.
            NextButton.Click += NextButton_Click;

            Bind(ViewModel.EnterManuallyButton, EnterManuallyButton, true);
            Bind(ViewModel.BackButton, BackButton);
            Bind(ViewModel.DocumentTitleLabel, ActionBarTextField, ScreenBarTitle);
            Bind(ViewModel.ScanButton, NextButton, true);
        }

        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            NextButton.Click -= NextButton_Click;
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            RequestPermissionsAndLaunchOCRSdk();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
                                                        [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Each result is saved under its permission name so a later RequestPermission can
            // recognise an earlier denial; the loop indexes grantResults with the same index as
            // permissions.
            for (int i = 0, len = permissions.Length; i < len; i++)
            {
                UpdatePreference(permissions[i], grantResults[i]);
            }

            // An empty grantResults has no denied entry, so it falls to the launch branch. A
            // denial on this screen's own request code runs the request flow again, which then
            // shows a rationale or offers the settings page; a denial for any other code leaves
            // through OnBackPressed.
            if (grantResults.Any(permission => permission != Permission.Granted))
            {
                if (requestCode == PermissionsRequestCode)
                {
                    RequestPermissionsAndLaunchOCRSdk();
                }
                else
                {
                    OnBackPressed();
                }
            }
            else
            {
                LaunchOCRSDK();
            }
        }

        private void UpdatePreference(string name, Permission grantResult)
        {
            var editor = SharedPreference.Edit();
            // Stores the enum name, for example Granted or Denied, which
            // IsPermissionGrantedFromPreferences parses back.
            editor.PutString(name, System.Enum.GetName(typeof(Permission), grantResult));
            // Commit writes synchronously, so the value is in place before the next permission
            // check reads it.
            editor.Commit();
        }

        private void RequestPermissionsAndLaunchOCRSdk()
        {
            // Collects every required permission not yet granted; if none remain, the SDK launches
            // directly.
            var ungrantedPermissions = new List<string>();
            foreach (var permission in RequiredPermissions.Keys)
            {
                if (!CheckPermissionGranted(permission))
                {
                    ungrantedPermissions.Add(permission);
                }
            }

            if (ungrantedPermissions.Any())
            {
                RequestPermission(ungrantedPermissions.ToArray());
            }
            else
            {
                LaunchOCRSDK();
            }
        }

        private bool CheckPermissionGranted(string permission)
        {
            if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, permission)
                != Permission.Granted)
            {
                return false;
            }

            return true;
        }

        private void RequestPermission(string[] permissions)
        {
            var needRationale = false;
            // One row of title and message per requested permission; rows stay null for
            // permissions that need no rationale.
            var rationales = new string[permissions.Length, 2];
            for (int i = 0, len = permissions.Length; i < len; i++)
            {
                var permission = permissions.ElementAt(i);
                // Should native rationale be shown to user?
                if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
                {
                    // A permission missing from RequiredPermissions gets a blank title and
                    // message.
                    var values = RequiredPermissions.GetValueOrDefault(permission, new[] { "", "" });
                    rationales[i, 0] = values[0];
                    rationales[i, 1] = values[1];
                    needRationale = true;
                }
            }

            // Need to show native rationale for permission request
            if (needRationale)
            {
                // Tapping Ok shows the system dialog with the same request code, so the result
                // comes back to OnRequestPermissionsResult.
                ShowRationale(rationales,
                              () => ActivityCompat.RequestPermissions(this, permissions, PermissionsRequestCode));
                return;
            }

            // Here the system would show no rationale for any permission, which is true both
            // before the first request and after a denial with 'never ask again'; the saved result
            // tells the two apart.
            for (int i = 0, len = permissions.Length; i < len; i++)
            {
                var permission = permissions.ElementAt(i);
                // If permission has been denied previously but with 'never ask again, cannot request again so need to go to settings.
                if(!IsPermissionGrantedFromPreferences(permission))
                {
                    var values = RequiredPermissions.GetValueOrDefault(permission, new[] { "", "" });
                    rationales[i, 0] = values[0];
                    rationales[i, 1] = values[1];
                    needRationale = true;
                }
            }

            if (needRationale)
            {
                ShowRationale(rationales,
                              () => GotoSettings());
                return;
            } 

            // Can request directly - no need for native rationale nor app specific rationale.
            ActivityCompat.RequestPermissions(this, permissions, PermissionsRequestCode);
        }

        private bool IsPermissionGrantedFromPreferences(string permission)
        {
            var savedPermission = SharedPreference.GetString(permission, null);
            // Permission has never been requested/denied so we can request it.
            if(savedPermission==null)
            {
                return true;
            }

            // Parse the permission from the saved value, if not null
            if(Enum.TryParse(savedPermission,out Permission permissionResponse)
                && permissionResponse == Permission.Granted)
            {
                return true;
            }
            // Any saved value other than Granted, or text that does not parse as a Permission
            // name, counts as a previous denial.
            return false;
        }

        private void ShowRationale(string[,] rationales, Action action)
        {
            string title;
            var message = "";
            // With one row the dialog uses that permission's title and message directly. With more
            // rows, each becomes a bold title and its message under a generic title; two rows give
            // <br/><b>T1</b><br/>M1<br/><br/><b>T2</b><br/>M2<br/>.
            if (rationales.GetLength(0) == 1)
            {
                title = rationales[0, 0];
                message = rationales[0, 1];
            }
            else
            {
                title = "Permissions required";
                for (int i = 0, len = rationales.GetLength(0); i < len; i++)
                {
                    message += "<br/>" + "<b>" + rationales[i, 0] + "</b>" + "<br/>" + rationales[i, 1] + "<br/>";
                }
            }

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(title);
            // The message is read as HTML in both cases, so single-row text is also parsed for
            // tags.
            alert.SetMessage(Android.Text.Html.FromHtml
                                            (message, Android.Text.FromHtmlOptions.ModeCompact));
            alert.SetPositiveButton("Ok", (senderAlert, args) =>
            {
                action();
            });

            // Cancel only closes the dialog; no request is made and the scan is not launched.
            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
                return;
            });

            Dialog dialog = alert.Create();
            dialog.Show();


        }

        private void GotoSettings()
        {
            // Opens this app's own details page in system settings, where the user can grant the
            // permission by hand.
            var uri = Android.Net.Uri.Parse("package:" + PackageName);
            var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, uri);
            StartActivity(intent);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // While the application reports it is destroyed, the result is ignored and the base
            // handler is not called.
            var application = Application as BaseApplication;
            if (application != null && application.IsDestroyed())
            {
                return;
            }

            var logger = DependencyService.Resolve<ILogger>();

            // Result.Ok and the custom success code share a branch; the other custom codes open
            // matching error pages, and any unknown code opens the generic error page, each then
            // closing this screen.
            switch (resultCode)
            {
                case Result.Canceled:
                    logger.Info("OCR activity was cancelled");
                    break;
                case Result.Ok:
                case (Result)ScanSuccessResultCode:
                    logger.Info("OCR Activity scan completed", nameof(OnActivityResult));

                    // The screen is finished only when the outcome led to a navigation; otherwise
                    // the intro screen stays open with its scan button.
                    if (!ProcessSuccessfulOutcome(data, logger))
                    {
                        break;
                    }

                    Finish();
                    break;
                case (Result)CameraAccessErrorResultCode:
                    logger.Info("OCR Camera Access error");
                    NavigateToErrorPage(OCRErrorCode.CameraAccessError);
                    Finish();
                    break;
                case (Result)BadResolutionErrorResultCode:
                    logger.Info("OCR Camera resolution is too low");
                    NavigateToErrorPage(OCRErrorCode.BadResolutionError);
                    Finish();
                    break;
                default:
                    logger.Info(
                        $"OCR unexpected error with request code {requestCode} and result code {resultCode}");
                    NavigateToErrorPage(OCRErrorCode.UnexpectedError);
                    Finish();
                    break;
            }

            // Runs for every result code once any navigation and Finish call have happened.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private bool ProcessSuccessfulOutcome(Intent data, ILogger logger)
        {
            try
            {
                // Deserialisation runs inside the try, so an exception while reading the payload
                // is routed to the exception error page.
                var ocrObject = DeserialiseResponseFromData(data);

                if (ocrObject == null)
                {
                    logger.Info("Empty OCR result");
                    return false;
                }

                // Status codes are strings: 200 opens details, 210 and 220 are only logged and
                // leave the screen open through the final return false, while 230 and any other
                // code open an error page.
                switch (ocrObject.StatusCode)
                {
                    case "200":
                        NavigateToDetailsPage(ocrObject);
                        return true;
                    case "210":
                        logger.Info(
                            $"Invalid/unexpected document type: {ocrObject.StatusCode} with message {ocrObject.StatusMessage ?? "<empty>"}");
                        break;
                    case "220":
                        logger.Info(
                            $"User cancelled: {ocrObject.StatusCode} with message {ocrObject.StatusMessage ?? "<empty>"}");
                        break;
                    case "230":
                        logger.Info($"OCR incorrect document supplied: {ocrObject.StatusCode}");
                        NavigateToErrorPage(OCRErrorCode.DocumentIsWrongTypeOrNotSupported);
                        return true;
                    default:
                        logger.Info($"Failed to scan: {ocrObject.StatusCode}");
                        NavigateToErrorPage(OCRErrorCode.FailedToScanError);
                        return true;
                }
            }
            catch (Exception ex)
            {
                // The log carries the exception's own code when it is a CodedException, otherwise
                // the UnexpectedError name.
                logger.Error($"OCR Failed with {ex.Message}", ex, ex is CodedException codedException ? codedException.Code : OCRErrorCode.UnexpectedError.ToString());
                NavigateToErrorPage(ex);
                return true;
            }

            // Reached only from the 210 and 220 cases.
            return false;
        }
    }
}
