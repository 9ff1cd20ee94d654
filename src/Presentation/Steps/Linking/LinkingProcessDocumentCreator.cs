/*
 * Works out which kind of document started a name-linking process by scanning resource links for a
 * URL that fits the linking route template. The trigger document segment of the first matching URL
 * with a listed category picks the LinkingProcessDocument subtype that is returned.
 */
using System;
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Services.Uri.Contract;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Presentation.Steps.Linking
{
    public class LinkingProcessDocumentCreator : ILinkingProcessDocumentCreator
    {
        private readonly IUriService _uriService;

        /// <summary>
        /// Route template: triggerDocument is the collection segment read below, and the other
        /// placeholders only have to be present for a URL to match.
        /// </summary>
        private const string LinkingProcessFormat = "/api/{apiVersion}/poi/{processId}/documents/{triggerDocument}/{triggerDocumentId}/nameLinkingProcess/{nameLinkingProcessId}";

        public LinkingProcessDocumentCreator(IUriService uriService)
        {
            _uriService = uriService;
        }

        public LinkingProcessDocument CreateLinkingDocument(IEnumerable<ResourceLink> links)
        {
            foreach (var link in links)
            {
                var linkingMatch = _uriService.Match(LinkingProcessFormat, link.Url, "http://localhost");
                if (linkingMatch.Match)
                {
                    // Looks up the bound variable under the key TRIGGERDOCUMENT, so the service's
                    // match result must expose it under that key.
                    var triggerDocumentCategory = linkingMatch.BoundVariables["TRIGGERDOCUMENT"];

                    // If a matching URL has a category that is not listed, control falls out of
                    // the switch and the loop moves on to the next link, so one unknown link does
                    // not end the search.
                    switch (triggerDocumentCategory)
                    {
                         case "driverLicenceDocuments":
                            return new DriverLicenceLinkingProcessDocument();

                         case "birthCertificateDocuments":
                            return new BirthCertificateLinkingProcessDocument();

                         case "passportDocuments":
                            return new PassportLinkingProcessDocument();

                         case "medicareDocuments":
                            return new MedicareLinkingProcessDocument();

                         case "visaDocuments":
                            return new AustralianVisaLinkingProcessDocument();

                         case "immigrationCardDocuments":
                            return new ImmiCardLinkingProcessDocument();

                         case "citizenshipCertificateDocuments":
                            return new CitizenshipCertificateLinkingProcessDocument();
                    }
                }
            }

            // Reached when links is empty, when no URL fits the template, or when every match has
            // an unlisted category.
            throw new ArgumentException("No valid linking process links found to determine trigger document", nameof(links));
        }
    }
}
