/*
 * Extends ActionListViewAdapter so settings items get their own cells. GetItemViewType maps each
 * item's runtime type to a view-type constant. OnCreateViewHolder maps that constant back to a
 * cell built on the parent. Anything unmatched falls through to the base adapter on both paths, so
 * the two switches must stay in step. A new settings item needs a constant and a case in each
 * method.
 */
using Android.Views;
using pribeRel.Droid.Views.ActionTable;
using pribeRel.Droid.Views.ActionTable.Cell.Biometrics;
using pribeRel.Droid.Views.ActionTable.Cell.ChangePassword;
using pribeRel.Droid.Views.ActionTable.Cell.Information;
using pribeRel.Droid.Views.ActionTable.Cell.Logout;
using pribeRel.Droid.Views.ActionTable.Cell.Notifications;
using pribeRel.Droid.Views.ActionTable.Cell.ResetApp;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Settings;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;

namespace pribeRel.Droid.Steps.Settings
{
    public class SettingsActionListViewAdapter : ActionListViewAdapter
    {
        /// <summary>
        /// These are the values 12 to 20. If the base adapter ever returned one of these numbers,
        /// OnCreateViewHolder here would build a settings cell for it instead of the base cell.
        /// </summary>
        protected const int ChangePasswordViewType = 12;
        protected const int NotificationsViewType = 13;
        protected const int TermsAndConditionsViewType = 14;
        protected const int PrivacyNoticeViewType = 15;
        protected const int ResetAppViewType = 16;
        protected const int ResetAppFooterViewType = 17;
        protected const int LogoutViewType = 18;
        protected const int BiometricsFooterViewType = 19;
        protected const int BiometricsSwitchViewType = 20;

        public SettingsActionListViewAdapter(IEnumerable<StepSection> list) : base(list)
        {
        }

        public override int GetItemViewType(int position)
        {
            // Items is indexed directly, so position must lie inside the list.
            var section = Items[position];

            // Patterns are checked in order and the first match wins, so an item type derived from
            // two listed types gets the earlier case.
            switch (section)
            {
                case ChangePasswordStepSectionActionItem _:
                    return ChangePasswordViewType;
                case NotificationsStepSectionLinkItem _:
                    return NotificationsViewType;
                case TermsAndConditionsStepSectionLinkItem _:
                    return TermsAndConditionsViewType;
                // A privacy policy link item maps to PrivacyNoticeViewType, which later creates a
                // PrivacyNoticeViewCell.
                case PrivacyPolicyStepSectionLinkItem _:
                    return PrivacyNoticeViewType;
                case ResetAppStepSectionActionItem _:
                    return ResetAppViewType;
                case ResetAppStepSectionFooter _:
                    return ResetAppFooterViewType;
                case LogoutStepSectionActionItem _:
                    return LogoutViewType;
                case BiometricsFooterStepSectionFooter _:
                    return BiometricsFooterViewType;
                case BiometricsStepSectionSwitchItem _:
                    return BiometricsSwitchViewType;
                default:
                    return base.GetItemViewType(position);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is the value GetItemViewType returned. For example, a
            // LogoutStepSectionActionItem gives 18, which creates a LogoutViewCell.
            switch (viewType)
            {
                case ChangePasswordViewType:
                    return new ChangePasswordViewCell(parent);
                case NotificationsViewType:
                    return new NotificationsViewCell(parent);
                case TermsAndConditionsViewType:
                    return new TermsAndConditionsViewCell(parent);
                case PrivacyNoticeViewType:
                    return new PrivacyNoticeViewCell(parent);
                case ResetAppViewType:
                    return new ResetAppViewCell(parent);
                case ResetAppFooterViewType:
                    return new ResetAppFooterViewCell(parent);
                case LogoutViewType:
                    return new LogoutViewCell(parent);
                case BiometricsFooterViewType:
                    return new BiometricsFooterViewCell(parent);
                case BiometricsSwitchViewType:
                    return new BiometricsSwitchViewCell(parent);
                default:
                    // Types the base adapter produced in its own GetItemViewType are built by its
                    // own OnCreateViewHolder.
                    return base.OnCreateViewHolder(parent, viewType);
            }
        }
    }
}
