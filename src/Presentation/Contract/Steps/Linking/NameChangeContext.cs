/*
 * Holds the current and proposed names for a name-change linking flow and works out which identity
 * document triggered the flow. The constructor rejects blank names, then finds the
 * trigger-document link among the supplied resource links and maps its URL to a TriggerDocument
 * value by substring matching. LinkingDocumentName turns that value into a readable phrase through
 * a static lookup.
 */
using EnsureThat;
using pribeRel.Business.Contract.Common.Process;
using System;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Presentation.Contract.Steps.Linking
{
    public class NameChangeContext
    {
        /// <summary>
        /// Display phrases keyed by trigger document. Every value GetTriggerDocument can return has
        /// an entry here, so the LinkingDocumentName lookup finds a match.
        /// </summary>
        private static IDictionary<TriggerDocument, string> _documentDescriptions = new Dictionary<TriggerDocument, string>
        {
            [TriggerDocument.DriverLicence] = "driver licence",
            [TriggerDocument.Passport] = "passport",
            [TriggerDocument.Medicare] = "Medicare card",
            [TriggerDocument.BirthCertificate] = "birth certificate",
            [TriggerDocument.AustralianVisa] = "Australian visa",
            [TriggerDocument.ImmiCard] = "ImmiCard",
            [TriggerDocument.CitizenshipCertificate] = "citizenship certificate",
        };

        public string CurrentName { get; }

        public string ProposedName { get; }

        public string LinkingDocumentName => _documentDescriptions[TriggerDocument];

        public TriggerDocument TriggerDocument { get; }

        public IEnumerable<ResourceLink> Links { get; }
        
        public NameChangeContext(string currentName, string proposedName, IEnumerable<ResourceLink> links)
        {
            EnsureArg.IsNotNullOrWhiteSpace(currentName);
            EnsureArg.IsNotNullOrWhiteSpace(proposedName);
            CurrentName = currentName;
            ProposedName = proposedName;
            TriggerDocument = GetTriggerDocument(links);
            Links = links;
        }

        protected TriggerDocument GetTriggerDocument(IEnumerable<ResourceLink> linkingProcessLinks)
        {
            // First throws InvalidOperationException when no link targets the trigger document, so
            // callers must include one. Only the first such link is inspected.
            var triggerDocumentLink = linkingProcessLinks.First(link => link.Target == TargetType.TriggerDocument);
            // The checks run in this order and the first matching fragment wins. Contains is
            // case-sensitive, so a URL with "Passport" capitalised fails this check.
            if (triggerDocumentLink.Url.Contains("passport"))
            {
                return TriggerDocument.Passport;
            }
            if (triggerDocumentLink.Url.Contains("medicare"))
            {
                return TriggerDocument.Medicare;
            }
            if (triggerDocumentLink.Url.Contains("driver"))
            {
                return TriggerDocument.DriverLicence;
            }
            if (triggerDocumentLink.Url.Contains("birthCertificate"))
            {
                return TriggerDocument.BirthCertificate;
            }

            if (triggerDocumentLink.Url.Contains("visaDocuments"))
            {
                return TriggerDocument.AustralianVisa;
            }

            if (triggerDocumentLink.Url.Contains("immigrationCard"))
            {
                return TriggerDocument.ImmiCard;
            }
            
            if (triggerDocumentLink.Url.Contains("citizenshipCertificate"))
            {
                return TriggerDocument.CitizenshipCertificate;
            }
            
            
            // Reached when the URL contains none of the seven fragments, which makes the
            // constructor fail.
            throw new ArgumentException("Unsupported trigger document type");
        }
    }
}
