/*
 * The settings screen model. The constructor creates one row per setting, wires each to an
 * ISettingsStep handler, then groups the rows into an ordered list of StepSections for display.
 * The biometrics switch and its section appear only when biometricType is not None. allowChanges
 * sets the enabled state of Change password and of the biometrics switch, while Logout is always
 * enabled. IsValid always returns true.
 */
using pribeRel.Presentation.Contract.Controls;
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class SettingsViewModel : ApplicationViewModelBase
    {
        protected override string StepName => "settings";

        /// <summary>
        /// This field stays null when biometricType is None, because it is only assigned in that
        /// branch.
        /// </summary>
        public readonly StepSectionSwitchItem Biometrics;
        public readonly StepSectionFooter BiometricsFooter;
        public readonly StepSectionActionItem ChangePassword;
        public readonly StepSectionLinkItem Notification;
        public readonly StepSectionLinkItem TermsOfUse;
        public readonly StepSectionLinkItem Privacy;
        public readonly StepSectionActionItem ResetApp;
        public readonly StepSectionFooter ResetFooter;
        public readonly StepSectionActionItem Logout;

        public override bool IsValid() => true;

        public IEnumerable<StepSection> SettingsSectionList { get; }

        public LabelControl ScreenBar { get; }

        public IconButtonControl BackButton { get; }

        public SettingsViewModel(INavigationMediator navigationMediator, ISettingsStep step, BiometricType biometricType, bool isBiometricsEnabled, bool allowChanges) : base(navigationMediator)
        {
            ScreenBar = new LabelControl("Settings", CreateLocatorIdentifier("title"));

            // The back control uses the dismiss icon and returns to the dashboard through
            // step.OnDashboard.
            BackButton = new IconButtonControl(
                navigationMediator,
                step.OnDashboard,
                ButtonIconType.DismissIcon,
                CreateLocatorIdentifier("back"),
                "Back",
                "Returns back");

            ChangePassword = new ChangePasswordStepSectionActionItem(navigationMediator, step.OnChangePassword, CreateLocatorIdentifier("changepassword"), allowChanges);

            // Notifications has no step handler. Its tap action is an empty lambda, and it carries
            // the "app-settings:" URL instead.
            Notification = new NotificationsStepSectionLinkItem(navigationMediator, () => { }, "app-settings:", CreateLocatorIdentifier("notifications"));

            TermsOfUse = new TermsAndConditionsStepSectionLinkItem(navigationMediator, step.OnTermsOfUse, "https://www.identity-app.example/terms", CreateLocatorIdentifier("termsandconditions"));

            Privacy = new PrivacyPolicyStepSectionLinkItem(navigationMediator, step.OnPrivacy, "https://www.identity-app.example/privacy", CreateLocatorIdentifier("privacynotice"));
            Logout = new LogoutStepSectionActionItem(navigationMediator, step.OnLogout, CreateLocatorIdentifier("logout"), true);

            ResetApp = new ResetAppStepSectionActionItem(navigationMediator, step.OnReset, CreateLocatorIdentifier("resetapp"));

            // This footer is built even when the type is None, using that type's Disclaimer, but
            // it is only placed into a section when biometrics are shown. It shares the
            // "biometrics" locator root with the switch, just as ResetFooter shares "resetapp"
            // with ResetApp.
            BiometricsFooter = new BiometricsFooterStepSectionFooter(biometricType.Description().Disclaimer,CreateLocatorIdentifier("biometrics"),false);
            ResetFooter = new ResetAppStepSectionFooter( CreateLocatorIdentifier("resetapp"),false);

            // Chooses the section layout. For Face there are five sections: biometrics with its
            // footer, change password and notifications, terms and privacy, reset with its footer,
            // then logout. For None the first section is dropped, leaving four sections in the
            // same order.
            if (biometricType != BiometricType.None)
            {
                Biometrics = new BiometricsStepSectionSwitchItem(navigationMediator, step.OnBiometrics, biometricType.Description().EnableText, isBiometricsEnabled, allowChanges, CreateLocatorIdentifier("biometrics"));

                SettingsSectionList = new List<StepSection>{

                    new StepSection(){ItemList = new List<StepSectionItem>{ Biometrics }, Footer = BiometricsFooter },
                    new StepSection(){ItemList = new List<StepSectionItem> {ChangePassword, Notification } },
                    new StepSection(){ItemList = new List<StepSectionItem> { TermsOfUse, Privacy } },
                    new StepSection(){ItemList = new List<StepSectionItem> { ResetApp }, Footer = ResetFooter },
                    new StepSection(){ItemList = new List<StepSectionItem> { Logout } }

                };
            }
            else
            {
                SettingsSectionList = new List<StepSection>{

                    new StepSection(){ItemList = new List<StepSectionItem> {ChangePassword, Notification } },
                    new StepSection(){ItemList = new List<StepSectionItem> { TermsOfUse, Privacy } },
                    new StepSection(){ItemList = new List<StepSectionItem> { ResetApp }, Footer = ResetFooter },
                    new StepSection(){ItemList = new List<StepSectionItem> { Logout } }

                };
            }
        }
    }
}
