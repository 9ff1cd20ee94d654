/*
 * Turns business states into the document entries for a screen. FromState maps one state to a
 * document type, or asks the linking document creator for one built from the current process
 * links. FromStates maps a whole sequence, drops nulls and duplicates, and sorts the result by a
 * fixed type order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class DocumentBuilder
    {
        private readonly ILinkingProcessDocumentCreator _linkingProcessDocumentCreator;
        private readonly IProcessInformation _processInformation;

        /// <summary>
        /// Sort key for FromStates: linking documents come first, then facial verification, then
        /// plain documents. A type missing from this list gets IndexOf -1 and so sorts ahead of
        /// every listed one.
        /// </summary>
        private static readonly IList<Type> OrderedDocumentTypes = new List<Type>
        {
            typeof(PassportLinkingProcessDocument),
            typeof(DriverLicenceLinkingProcessDocument),
            typeof(BirthCertificateLinkingProcessDocument),
            typeof(MedicareLinkingProcessDocument),
            typeof(AustralianVisaLinkingProcessDocument),
            typeof(ImmiCardLinkingProcessDocument),
            typeof(CitizenshipCertificateLinkingProcessDocument),
            typeof(FacialVerificationOption),
            typeof(PassportDocument),
            typeof(DriverLicenceDocument),
            typeof(BirthCertificateDocument),
            typeof(MedicareDocument),
            typeof(AustralianVisaDocument),
            typeof(ImmiCardDocument),
            typeof(CitizenshipCertificateDocument)
        };

        public DocumentBuilder(ILinkingProcessDocumentCreator linkingProcessDocumentCreator, IProcessInformation processInformation)
        {
            _linkingProcessDocumentCreator = linkingProcessDocumentCreator;
            _processInformation = processInformation;
        }

        public IEnumerable<IDocument> FromStates(IEnumerable<BusinessState> states, IStep step)
        {
            // The HashSet drops documents that compare equal under the documents' own equality; a
            // null states argument makes the foreach below throw NullReferenceException.
            var documents = new HashSet<IDocument>();

            foreach (var state in states)
            {
                var doc = FromState(state, step);
                if (doc != null)
                {
                    documents.Add(doc);
                }
            }

            // OrderBy is stable, so documents with the same key keep the set's enumeration order.
            // Example: Medicare, Passport and a birth certificate linking document get keys 11, 8
            // and 2, giving linking document, passport, Medicare.
            return documents.OrderBy(doc => OrderedDocumentTypes.IndexOf(doc.GetType())).ToList();
        }

        public IDocument FromState(BusinessState state, IStep step)
        {
            switch (state)
            {
                case BusinessState.FacialVerificationOption:
                    return new FacialVerificationOption(step);
                case BusinessState.Passport:
                    return new PassportDocument(step);
                case BusinessState.DriverLicence:
                    return new DriverLicenceDocument(step);
                case BusinessState.Medicare:
                    return new MedicareDocument(step);
                case BusinessState.LinkingDocumentOption:
                    // This case ignores step and reads the links of the current process at call
                    // time; whatever the creator returns, null included, is passed back.
                    return _linkingProcessDocumentCreator.CreateLinkingDocument(_processInformation.CurrentProcess.CurrentLinks);
                case BusinessState.BirthCertificate:
                    return new BirthCertificateDocument(step);
                case BusinessState.ImmiCard:
                    return new ImmiCardDocument(step);
                case BusinessState.AustralianVisa:
                    return new AustralianVisaDocument(step);
                case BusinessState.CitizenshipCertificate:
                    return new CitizenshipCertificateDocument(step);
                // Any other state yields null, which FromStates skips.
                default:
                    return null;
            }
        }
    }
}
