namespace pribeRel.Business.Contract
{
    /// <summary>
    /// The states a rule can lead the app to: the screens (states) of the journey and the options the dashboard lists.
    /// </summary>
    public enum BusinessState
    {
        /// <summary>
        /// Values follow declaration order. Inserting or reordering members shifts the numbers of
        /// the members after them wherever a state is stored as a number.
        /// </summary>
        AccountSetup,
        VersionUpgrade,
        Authenticate,
        Email,
        EmailVerification,
        PersonalDetails,
        Logout,
        Dashboard,
        LinkingContinuation,
        ZeroProofing,
        Passport,
        Medicare,
        DriverLicence,
        BindingFailed,
        LinkingState,
        BirthCertificate,
        ImmiCard,
        AustralianVisa,
        CitizenshipCertificate,
        FacialVerification,
        FacialVerificationOption,
        LinkingDocumentOption,
        MarriageCertificateAuthorised,
        NameChangeCertificateAuthorised,
        BindPribeRel
    }
}
