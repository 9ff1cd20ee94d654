/*
 * Maps each row of the account-details list to a view-type number by the row object's runtime
 * type, then maps that number to the cell class that draws it. Rows and numbers it does not know
 * fall through to the base adapter in both steps. GetItemViewType and OnCreateViewHolder must
 * agree on each number; Android passes the first method's result to the second when it needs a new
 * cell.
 */
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using pribeRel.Droid.Views.ActionTable;
using pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments;
using pribeRel.Droid.Views.ActionTable.Cell.ChangeEmail;
using pribeRel.Droid.Views.ActionTable.Cell.Identity;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.AccountDetails;
using pribeRel.Presentation.Contract.Steps.AccountDetails.VerifyAdditionalDocuments;

namespace pribeRel.Droid.Steps.AccountDetails
{
    /// <summary>
    /// The account details' action table: the email section (header, the email — a link to change it when the app
    /// offers that — and its footer), the identity details section (given names, family name, date of birth, identity
    /// strength, strength footer) and the verify-more-documents section, each row in its own cell. Binding is the base
    /// adapter's (by the kind of cell).
    /// </summary>
    public class AccountDetailsActionListViewAdapter : ActionListViewAdapter
    {
        /// <summary>
        /// Each row kind has its own number from 20 to 39. Adding a row kind needs a new constant
        /// and a case in both switches below.
        /// </summary>
        protected const int ChangeEmailHeaderViewType = 20;
        protected const int ChangeEmailLabelViewType = 21;
        protected const int ChangeEmailClickableLabelViewType = 22;
        protected const int ChangeEmailFooterViewType = 23;
        protected const int ChangeEmailHtmlFooterViewType = 24;
        protected const int IdentityHeaderViewType = 25;
        protected const int IdentityGivenNameViewType = 26;
        protected const int IdentityFamilyNameViewType = 27;
        protected const int IdentityDateOfBirthViewType = 28;
        protected const int IdentityStrengthViewType = 29;
        protected const int IdentityFooterViewType = 30;
        protected const int AdditionalDocumentsHeaderViewType = 31;
        protected const int AustralianVisaViewType = 32;
        protected const int BirthCertificateViewType = 33;
        protected const int CitizenshipCertificateViewType = 34;
        protected const int DriverLicenceViewType = 35;
        protected const int FacialVerificationViewType = 36;
        protected const int ImmiCardViewType = 37;
        protected const int MedicareViewType = 38;
        protected const int PassportViewType = 39;

        /// <summary>
        /// The sections are handed to the base adapter, which owns the Items list that the switch
        /// reads.
        /// </summary>
        public AccountDetailsActionListViewAdapter(IEnumerable<StepSection> list) : base(list)
        {
        }

        /// <summary>
        /// Cases are tested top to bottom and the first match wins. A type also matched by a later
        /// case, such as a derived type, must stay above that case.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            // Items is indexed directly, so the position must be within the list.
            switch (Items[position])
            {
                case ChangeEmailStepSectionHeader _:
                    return ChangeEmailHeaderViewType;
                // The actionable label is tested before the plain label item.
                case ChangeEmailStepSectionActionableLabelItem _:
                    return ChangeEmailClickableLabelViewType;
                case ChangeEmailStepSectionLabelItem _:
                    return ChangeEmailLabelViewType;
                // A footer with IsHtmlText true gets 24 and an HTML cell; any other footer falls
                // to the next case and gets 23.
                case ChangeEmailStepSectionFooter footer when footer.IsHtmlText:
                    return ChangeEmailHtmlFooterViewType;
                case ChangeEmailStepSectionFooter _:
                    return ChangeEmailFooterViewType;
                case IdentityDetailsStepSectionHeader _:
                    return IdentityHeaderViewType;
                case IdentityGivenNameStepSectionLabelItem _:
                    return IdentityGivenNameViewType;
                case IdentityFamilyNameStepSectionLabelItem _:
                    return IdentityFamilyNameViewType;
                case IdentityDOBStepSectionLabelItem _:
                    return IdentityDateOfBirthViewType;
                case IdentityStrengthStepSectionLabelItem _:
                    return IdentityStrengthViewType;
                // The identity-strength footer type ends the identity section's rows.
                case AccountDetailsIdentityStrengthFooter _:
                    return IdentityFooterViewType;
                case VerifyAdditionalDocumentsStepSectionHeader _:
                    return AdditionalDocumentsHeaderViewType;
                // Each verify-document action has its own view type, so each gets its own cell
                // class.
                case AustralianVisaStepSectionActionItem _:
                    return AustralianVisaViewType;
                case BirthCertificateStepSectionActionItem _:
                    return BirthCertificateViewType;
                case CitizenshipCertificateStepSectionActionItem _:
                    return CitizenshipCertificateViewType;
                case DriverLicenceStepSectionActionItem _:
                    return DriverLicenceViewType;
                case FacialVerificationStepSectionActionItem _:
                    return FacialVerificationViewType;
                case ImmiCardStepSectionActionItem _:
                    return ImmiCardViewType;
                case MedicareStepSectionActionItem _:
                    return MedicareViewType;
                case PassportStepSectionActionItem _:
                    return PassportViewType;
                // Any other row type keeps the base adapter's view type.
                default:
                    return base.GetItemViewType(position);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each number from GetItemViewType maps to exactly one cell class, created with the
            // parent as its container.
            switch (viewType)
            {
                case ChangeEmailHeaderViewType:
                    return new ChangeEmailHeaderViewCell(parent);
                case ChangeEmailLabelViewType:
                    return new ChangeEmailLabelViewCell(parent);
                case ChangeEmailClickableLabelViewType:
                    return new ChangeEmailClickableLabelViewCell(parent);
                case ChangeEmailFooterViewType:
                    return new ChangeEmailFooterViewCell(parent);
                // The HTML footer cell is used only for footers whose IsHtmlText was true when the
                // view type was chosen.
                case ChangeEmailHtmlFooterViewType:
                    return new ChangeEmailHtmlFooterViewCell(parent);
                case IdentityHeaderViewType:
                    return new IdentityHeaderViewCell(parent);
                case IdentityGivenNameViewType:
                    return new IdentityGivenNameLabelViewCell(parent);
                case IdentityFamilyNameViewType:
                    return new IdentityFamilyNameLabelViewCell(parent);
                case IdentityDateOfBirthViewType:
                    return new IdentityDOBLabelViewCell(parent);
                case IdentityStrengthViewType:
                    return new IdentityStrengthLabelViewCell(parent);
                case IdentityFooterViewType:
                    return new IdentityFooterViewCell(parent);
                case AdditionalDocumentsHeaderViewType:
                    return new AdditionalDocumentsHeaderViewCell(parent);
                case AustralianVisaViewType:
                    return new AustralianVisaViewCell(parent);
                case BirthCertificateViewType:
                    return new BirthCertificateViewCell(parent);
                case CitizenshipCertificateViewType:
                    return new CitizenshipCertificateViewCell(parent);
                case DriverLicenceViewType:
                    return new DriverLicenceViewCell(parent);
                case FacialVerificationViewType:
                    return new FacialVerificationViewCell(parent);
                case ImmiCardViewType:
                    return new ImmiCardViewCell(parent);
                case MedicareViewType:
                    return new MedicareViewCell(parent);
                case PassportViewType:
                    return new PassportViewCell(parent);
                // Numbers not listed here are passed to the base adapter, which made them in its
                // own GetItemViewType.
                default:
                    return base.OnCreateViewHolder(parent, viewType);
            }
        }
    }
}
