namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// The URI templates the link and resource specifications match the process's links and current resource against.
    /// Links are matched as the server sends them: relative paths such as /api/v1/poi/123/email, against <see cref="BaseUri"/>.
    /// A link matches when its URL fits the template and its verb (and target, where one is given) is the one below.
    /// "Api" links that ask for an authentication other than None are the process's next links.
    ///
    /// | Specification                            | Verb   | Target       | Template                                                                                                                    |
    /// |------------------------------------------|--------|--------------|-----------------------------------------------------------------------------------------------------------------------------|
    /// | PoiLinkSpecification                     | get    | (Poi, PDN)   | /api/{apiVersion}/poi/{processId}                                                                                           |
    /// | EmailLinkSpecification                   | post   | (Api)        | /api/{apiVersion}/poi/{processId}/email                                                                                     |
    /// | EmailVerificationLinkSpecification       | post   | Api          | /api/{apiVersion}/poi/{processId}/emailVerification                                                                         |
    /// | ResendEmailVerificationLinkSpecification | post   | Clone        | /api/{apiVersion}/poi/{processId}/emailVerification                                                                         |
    /// | ChangeEmailLinkSpecification             | delete | (Cancel)     | /api/{apiVersion}/poi/{processId}/emailVerification                                                                         |
    /// | PersonalDetailsLinkSpecification         | post   | (Api)        | /api/{apiVersion}/poi/{processId}/personalDetails                                                                           |
    /// | PassportLinkSpecification                | post   | (Api)        | /api/{apiVersion}/poi/{processId}/documents/passportDocuments                                                               |
    /// | DriverLicenceLinkSpecification           | post   | (Api)        | /api/{apiVersion}/poi/{processId}/documents/driverLicenceDocuments                                                          |
    /// | MedicareLinkSpecification                | post   | (Api)        | /api/{apiVersion}/poi/{processId}/documents/medicareDocuments                                                               |
    /// | BirthCertificateLinkSpecification        | post   | (Api)        | /api/{apiVersion}/poi/{processId}/documents/birthCertificateDocuments                                                       |
    /// | AustralianVisaLinkSpecification          | post   | (Api)        | /api/{apiVersion}/poi/{processId}/documents/visaDocuments                                                                   |
    /// | ImmiCardLinkSpecification                | post   | (Api)        | /api/{apiVersion}/poi/{processId}/documents/immigrationCardDocuments                                                        |
    /// | CitizenshipCertificateLinkSpecification  | post   | (Api)        | /api/{apiVersion}/poi/{processId}/documents/citizenshipCertificateDocuments                                                 |
    /// | FVSLinkSpecification                     | post   | (Api)        | /api/{apiVersion}/poi/{processId}/facialVerification                                                                        |
    /// | ExplicitBindLinkSpecification            | post   | (Api)        | /api/{apiVersion}/poi/{processId}/explicitBind                                                                              |
    /// | LinkingProcessLinkSpecification          | get    | (Api)        | /api/{apiVersion}/poi/{processId}/documents/{triggerDocument}/{triggerDocumentId}/nameLinkingProcess/{nameLinkingProcessId} |
    /// | MarriageCertificateLinkSpecification     | post   | (Api)        | {linking process}/marriageCertificateDocuments                                                                              |
    /// | ChangeOfNameCertificateLinkSpecification | post   | (Api)        | {linking process}/changeOfNameCertificateDocuments                                                                          |
    /// | GetVariationOptionsSpecification         | get    | (Identities) | /api/{apiVersion}/identities/{identityId}/variations                                                                        |
    /// | CreateEmailVariationSpecification        | post   | (Api)        | /api/{apiVersion}/identities/{identityId}/variations/email                                                                  |
    /// | OnlyOneNextLinkSpecification             | any    | Api          | any URL; exactly one link with target Api and an authentication other than None                                             |
    /// | HasNoLinksSpecification                  | any    | Api          | any URL; no link with target Api and an authentication other than None                                                      |
    ///
    /// A target in brackets is the one the server sends; the specification does not check it. The links that are no
    /// step (the process itself, the variations) must not have target Api, or they count as next links.
    /// {triggerDocument} is the document collection that started the linking (passportDocuments, visaDocuments, ...);
    /// a delete link on the linking process URL cancels the linking process.
    /// The resource specifications match the process's current resource (the document just submitted, or the
    /// document's collection followed by "/empty" when its match was not made) against the document link plus an id:
    /// {document link}/{documentId}, e.g. /api/{apiVersion}/poi/{processId}/documents/passportDocuments/{documentId}.
    /// </summary>
    public static class LinkTemplates
    {
        /// <summary>
        /// Passed with every template match so the relative paths the server sends, such as
        /// /api/v1/poi/123/email, can be matched; the link and resource specifications all use this
        /// one value.
        /// </summary>
        public const string BaseUri = "http://localhost";

        /// <summary>
        /// Root of every process template. These are const, so callers in other assemblies compile
        /// the values in, and a change needs those assemblies rebuilt.
        /// </summary>
        public const string Poi = "/api/{apiVersion}/poi/{processId}";

        public const string Email = Poi + "/email";

        /// <summary>
        /// Shared by the email verification, resend and change email links; only verb and target
        /// tell them apart (post Api, post Clone, delete).
        /// </summary>
        public const string EmailVerification = Poi + "/emailVerification";

        public const string PersonalDetails = Poi + "/personalDetails";

        /// <summary>
        /// The document collection templates also form the resource templates. With DocumentId
        /// appended, this gives
        /// /api/{apiVersion}/poi/{processId}/documents/passportDocuments/{documentId}.
        /// </summary>
        public const string PassportDocuments = Poi + "/documents/passportDocuments";

        public const string DriverLicenceDocuments = Poi + "/documents/driverLicenceDocuments";

        public const string MedicareDocuments = Poi + "/documents/medicareDocuments";

        public const string BirthCertificateDocuments = Poi + "/documents/birthCertificateDocuments";

        public const string VisaDocuments = Poi + "/documents/visaDocuments";

        /// <summary>
        /// The path segment is immigrationCardDocuments, not the ImmiCard name.
        /// </summary>
        public const string ImmiCardDocuments = Poi + "/documents/immigrationCardDocuments";

        public const string CitizenshipCertificateDocuments = Poi + "/documents/citizenshipCertificateDocuments";

        public const string FacialVerification = Poi + "/facialVerification";

        public const string ExplicitBind = Poi + "/explicitBind";

        /// <summary>
        /// {triggerDocument} is the collection that started the linking, e.g. passportDocuments, so
        /// one template covers linking from every document type.
        /// </summary>
        public const string LinkingProcess = Poi + "/documents/{triggerDocument}/{triggerDocumentId}/nameLinkingProcess/{nameLinkingProcessId}";

        /// <summary>
        /// Built on LinkingProcess, so the marriage and change of name templates carry every
        /// placeholder of the linking process URL.
        /// </summary>
        public const string MarriageCertificateDocuments = LinkingProcess + "/marriageCertificateDocuments";

        public const string ChangeOfNameCertificateDocuments = LinkingProcess + "/changeOfNameCertificateDocuments";

        /// <summary>
        /// Keyed by identity rather than process, so it sits outside Poi. These links must not have
        /// target Api, or they count as next links.
        /// </summary>
        public const string Variations = "/api/{apiVersion}/identities/{identityId}/variations";

        public const string EmailVariation = Variations + "/email";

        /// <summary>
        /// The suffix that turns a document link into the template of the document resource it creates.
        /// </summary>
        public const string DocumentId = "/{documentId}";
    }
}
