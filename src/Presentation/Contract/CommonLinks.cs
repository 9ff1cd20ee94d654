/*
 * Constants for external help and policy links and for two custom-scheme links, plus a helper that
 * strips the scheme from an absolute URI for display. Several help constants hold the same target
 * but are separate members. Because of this, changing one leaves the others untouched.
 */
using System;

namespace pribeRel.Presentation.Contract
{
    public static class CommonLinks
    {
        /// <summary>
        /// Uses a custom scheme rather than https, so it is not a web address.
        /// </summary>
        public const string AppSettingsLink = "app-settings:";

        public const string PassportHelpUrl = "https://www.priberel.gov.au/verifyhelp";

        public const string MedicareHelpUrl = "https://www.priberel.gov.au/verifyhelp";

        public const string DriverLicenceHelpUrl = "https://www.priberel.gov.au/verifyhelp";

        public const string AustralianVisaHelpUrl = "https://www.priberel.gov.au/verifyhelp";

        public const string UpdateEmailHelpUrl = "https://www.priberel.gov.au/changemyemail";
        
        public const string ImmiCardHelpURL = "https://www.priberel.gov.au/verifyhelp";

        public const string FacialVerificationHelpURL = "https://www.priberel.gov.au/verifymyphoto";

        public const string NeedHelpURL = "https://www.pribeRel.gov.au/need-help";

        public const string ExistingUserHelpURL = "https://www.priberel.gov.au/existing-user";

        public const string WhatIsPribeRelLink = "https://www.priberel.gov.au/";

        public const string SupportedServicesLink = "https://www.priberel.gov.au/supportedservices";
        
        public const string FeedbackLink = "https://www.priberel.gov.au/feedback";

        public const string HelpLink = "https://www.priberel.gov.au/help";

        public const string NameChangeHelpLink = "https://www.priberel.gov.au/yourname";

        public const string TermsAndConditions = "https://www.priberel.gov.au/terms";

        public const string Privacy = "https://www.priberel.gov.au/privacy";

        /// <summary>
        /// Uses a custom scheme instead of https, so a link handler can tell it apart from web
        /// links by its scheme.
        /// </summary>
        public const string IdentityStrengthLink = "priberel://identityStrength";

        public const string AustralianVisaLink = "https://www.priberel.gov.au/visa";

        public const string BirthCertificateLink = "https://www.priberel.gov.au/birthcertificate";

        public const string MarriageCertificateHelpLink = "https://www.priberel.gov.au/marriagecertificate";

        public const string ChangeOfNameCertificateHelp = "https://www.priberel.gov.au/verifyhelp";

        public const string GenericVerificationHelp = "https://www.priberel.gov.au/verifyhelp";

        public const string ChangeOfNameCertificateLink = "https://www.priberel.gov.au/changeofnamecertificate";

        public const string CitizenshipCertificateLink = "https://www.priberel.gov.au/citizenshipcertificate";

        public const string LearnToLoginLink = "https://www.priberel.gov.au/password";

        /// <summary>
        /// For an absolute URI, returns the host, then the path with query, then the fragment,
        /// dropping the scheme, any user info and the port. For example, scheme "https", host "h",
        /// path "/p" and fragment "#f" give "h/p#f". A host with no path gives "h/", because
        /// PathAndQuery is then "/". A relative or unparsable string, or null, comes back
        /// unchanged.
        /// </summary>
        public static string LinkWithoutProtocol(string uriString) {
            if (Uri.TryCreate(uriString, UriKind.Absolute, out Uri uri))
            {
                return uri.Host + uri.PathAndQuery + uri.Fragment;
            }
            return uriString;
        }
    }
}
