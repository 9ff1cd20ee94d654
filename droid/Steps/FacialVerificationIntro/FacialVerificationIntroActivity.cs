/*
 * Shows the facial verification introduction and consent screen on Android, and starts the scan
 * only once the camera permission is held. The start button is bound to the action returned by
 * RequestPermissionsAndLaunchFVS. That action checks that the view model is valid, collects the
 * entries of RequiredPermissions not yet granted, and either launches the scan or asks for them.
 * RequestPermission chooses between three routes: showing a rationale and then asking, sending the
 * user to app settings when a refusal is on record, or asking directly. OnRequestPermissionsResult
 * saves each result in shared preferences, and these saved results later decide whether the
 * settings route is used. Once every permission is granted, it launches the scan.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views;
using pribeRel.Droid.Steps.FacialVerification;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using System.Collections.Generic;
using Android.Text;
using Android.Runtime;
using System.Linq;

namespace pribeRel.Droid.Steps.FacialVerificationIntro
{
    [Activity(Label = "pribeRel",
              Theme = "@style/pribeRel.Theme",
              WindowSoftInputMode = SoftInput.StateHidden,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class FacialVerificationIntroActivity : StepActivity<FacialVerificationIntroViewModel>
    {
        /// <summary>
        /// Every RequestPermissions call here uses this code, and OnRequestPermissionsResult
        /// retries only for results that carry it.
        /// </summary>
        private const int PermissionsRequestCode = 15;

        /// <summary>
        /// Maps each permission to a two-entry array holding a title and a message for the
        /// rationale dialog. Only the camera is listed, so the permission arrays built from this
        /// map hold at most one entry.
        /// </summary>
        private readonly Dictionary<string, string[]> RequiredPermissions = new Dictionary<string, string[]> {
            { Manifest.Permission.Camera, new string[] {"Camera permission", "pribeRel needs access to your camera to take your photo."}}
        };

        private RelativeLayout _screenTitle;
        private TextView _actionTitle;
        private TextView _introDescription1;
        private TextView _introDescription2;
        private ReadOrderView _step1;
        private ReadOrderView _step2;
        private ReadOrderView _step3;
        private TextView _required;
        private CheckBox _consentCheckBox;
        private TextView _consentDescription;
        private TextView _consentError;
        private Button _help;
        private Button _startButton;
        private Button _doThisLaterButton;

        /// <summary>
        /// This private preferences file stores one string per permission name: the name of that
        /// permission's last Permission result.
        /// </summary>
        private ISharedPreferences SharedPreference => GetSharedPreferences("pribeRel-preferences", FileCreationMode.Private);

        protected override void OnViewModelLoaded()
        {
            // Uses the simple action bar, titled from the view model's Title label.
            SetActionBar(Resource.Layout.Application_SimpleActionBar, ViewModel.Title.Label);
            SetContentView(Resource.Layout.FacialVerificationIntroPage);

            // Screen heading labels
            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.Screen_ToolBar_Title);
            _actionTitle = FindViewById<TextView>(Resource.Id.Application_Title);

            _introDescription1 = FindViewById<TextView>(Resource.Id.Intro_Description1);
            _introDescription2 = FindViewById<TextView>(Resource.Id.Intro_Description2);
            _step1 = FindViewById<ReadOrderView>(Resource.Id.Step1_Container);
            _step2 = FindViewById<ReadOrderView>(Resource.Id.Step2_Container);
            _step3 = FindViewById<ReadOrderView>(Resource.Id.Step3_Container);

            _required = FindViewById<TextView>(Resource.Id.Required);

            _consentCheckBox = FindViewById<CheckBox>(Resource.Id.ConsentCheckbox);
            _consentDescription = FindViewById<TextView>(Resource.Id.ConsentDescription);
            _consentError = FindViewById<TextView>(Resource.Id.ConsentError);

            // Application_Help is the help button bound to ViewModel.HelpButton below.
            _help = FindViewById<Button>(Resource.Id.Application_Help);

            _startButton = FindViewById<Button>(Resource.Id.Start_Button);
            _doThisLaterButton = FindViewById<Button>(Resource.Id.DoThisLater_Button);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Header
            Bind(ViewModel.Title, _actionTitle, _screenTitle);
            Bind(ViewModel.HelpButton, _help);

            // Title and description
            Bind(ViewModel.IntroDescription1, _introDescription1);
            Bind(ViewModel.IntroDescription2, _introDescription2);
            Bind(ViewModel.Step1Container, _step1);
            Bind(ViewModel.Step2Container, _step2);
            Bind(ViewModel.Step3Container, _step3);

            // Consent
            Bind(ViewModel.MandatoryIndicator, _required);
            Bind(ViewModel.ConsentCheckBox, _consentCheckBox, _consentError, _consentDescription);

            // Action buttons
            Bind(ViewModel.StartButton, _startButton, RequestPermissionsAndLaunchFVS(), true);
            Bind(ViewModel.DoThisLaterButton, _doThisLaterButton, true);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            ToggleViewVisibility(_startButton, !args.IsVisible);
            ToggleViewVisibility(_doThisLaterButton, !args.IsVisible);
        }

        /// <summary>
        /// Executes the start button's command directly, skipping the permission checks, so callers
        /// must have confirmed the permissions first.
        /// </summary>
        protected void LaunchFVS() => ViewModel.StartButton.OnTapped.Execute(null);

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // This loop pairs permissions and grantResults by index, as Android supplies them.
            for (int i = 0, len = permissions.Length; i < len; i++)
            {
                // Each result is saved before anything else is decided, so
                // IsPermissionGrantedFromPreferences sees it on the next attempt.
                UpdatePreference(permissions[i], grantResults[i]);
            }

            // This is true when at least one requested permission was refused.
            var permissionsNotGranted = grantResults.Any(permission => permission != Permission.Granted);

            if (permissionsNotGranted)
            {
                if (requestCode == PermissionsRequestCode)
                {
                    // A refusal of this screen's own request runs the whole check again. Because
                    // the refusal is now stored, RequestPermission shows either the rationale
                    // dialog or the settings dialog rather than asking again directly.
                    RequestPermissionsAndLaunchFVS().Invoke();
                }
                else
                {
                    // Refusals for any other request code leave the screen through OnBackPressed.
                    OnBackPressed();
                }
            }
            else
            {
                LaunchFVS();
            }
        }

        private void UpdatePreference(string name, Permission grantResult)
        {
            ISharedPreferencesEditor edit = SharedPreference.Edit();
            // Stores the enum name, for example "Denied", which IsPermissionGrantedFromPreferences
            // parses back.
            edit.PutString(name, Enum.GetName(typeof(Permission), grantResult));
            // Commit writes synchronously, so the value can be read back by the retry that may
            // follow.
            edit.Commit();
        }

        private Action RequestPermissionsAndLaunchFVS()
        {
            return () =>
            {
                // Tapping does nothing while ViewModel.IsValid() returns false.
                if (ViewModel.IsValid())
                {
                    var missingPermissions = new List<string>();
                    foreach (var permission in RequiredPermissions.Keys)
                    {
                        if (!CheckPermissionGranted(permission))
                        {
                            missingPermissions.Add(permission);
                        }
                    }

                    if (missingPermissions.Any())
                    {
                        // The scan is not launched on this path. It starts later from
                        // OnRequestPermissionsResult once the permissions are granted.
                        RequestPermission(missingPermissions.ToArray());
                    }
                    else
                    {
                        LaunchFVS();
                    }
                }
            };
        }

        private bool CheckPermissionGranted(string permission) =>
            AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, permission) == Permission.Granted;

        private void RequestPermission(string[] permissions)
        {
            var shouldRequest = false;
            // Holds one row per requested permission, with a title and a message. Rows for
            // permissions that are not selected below stay null.
            var rationales = new string[permissions.Length, 2];

            // Should we show an explanation?
            for (int i = 0, len = permissions.Length; i < len; i++)
            {
                var permission = permissions.ElementAt(i);
                // Android returns true here after an earlier plain refusal, meaning an explanation
                // should be shown before asking again.
                if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
                {
                    // Rationale can be displayed
                    var value = RequiredPermissions.GetValueOrDefault(permission, new string[] { "", "" });
                    rationales[i, 0] = value[0];
                    rationales[i, 1] = value[1];
                    shouldRequest = true;
                }
            }

            if (shouldRequest)
            {
                // Pressing Ok in the dialog makes the system request. Pressing Cancel does
                // nothing, so the scan does not start.
                ShowRationale(rationales, new Action(() =>
                {
                    ActivityCompat.RequestPermissions(this, permissions, PermissionsRequestCode);
                }));
            }
            else
            {
                //No explanation needed; request the permission. Unless they have denied and don't want to be asked again.
                for (int i = 0, len = permissions.Length; i < len; i++)
                {
                    var permission = permissions.ElementAt(i);
                    // A stored result other than Granted, when no rationale is allowed, is treated
                    // as a permission the system will no longer ask for, so it is sent to
                    // settings.
                    if (!IsPermissionGrantedFromPreferences(permission))
                    {
                        var value = RequiredPermissions.GetValueOrDefault(permission, new string[] { "", "" });
                        rationales[i, 0] = value[0];
                        rationales[i, 1] = value[1];
                        shouldRequest = true;
                    }
                }

                if (shouldRequest)
                {
                    ShowRationale(rationales, new Action(() =>
                    {
                        // Opens the app's system details page instead of making a request.
                        GotoSettings();
                    }));
                }
                else
                {
                    // This branch is reached when the preferences record no refusal, for example
                    // on the first attempt.
                    ActivityCompat.RequestPermissions(this, permissions, PermissionsRequestCode);
                }
            }
        }

        private bool IsPermissionGrantedFromPreferences(string permission)
        {
            // No stored value means this screen never requested the permission, which counts as
            // not refused.
            var preference = SharedPreference.GetString(permission, null);
            if (preference is null)
            {
                return true;
            }

            // A stored value that cannot be parsed counts as not granted.
            return Enum.TryParse(preference, out Permission result) && result == Permission.Granted;
        }

        private void ShowRationale(string[,] rationales, Action action)
        {
            string title;
            var subTitle = "";
            // With a single row, its title and message are used unchanged. For the camera entry,
            // the dialog title is "Camera permission".
            if (rationales.GetLength(0) == 1)
            {
                title = rationales[0, 0];
                subTitle = rationales[0, 1];
            }
            else
            {
                title = "Permissions required";
                for (int i = 0, len = rationales.GetLength(0); i < len; i++)
                {
                    // Multiple rows are joined as HTML, each bold title followed by its message.
                    // Null rows add only the surrounding tags, because concatenating null gives an
                    // empty string.
                    subTitle += "<br/><b>" + rationales[i, 0] + "</b><br/>" + rationales[i, 1] + "<br/>";
                }
            }

            var alert = new AlertDialog.Builder(this);

            alert.SetTitle(title);
            // Compact-mode parsing turns the br and b tags into line breaks and bold text.
            alert.SetMessage(Html.FromHtml(subTitle, FromHtmlOptions.ModeCompact));
            alert.SetPositiveButton("Ok", (senderAlert, args) =>
            {
                action();
            });

            // Cancel only closes the dialog, and the pending action is dropped.
            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
                //Do nothing
            });

            Dialog dialog = alert.Create();
            dialog.Show();
        }

        private void GotoSettings()
        {
            var intent = new Intent(
                    Android.Provider.Settings.ActionApplicationDetailsSettings,
                    Android.Net.Uri.Parse("package:" + PackageName));

            StartActivity(intent);
        }
    }
}
