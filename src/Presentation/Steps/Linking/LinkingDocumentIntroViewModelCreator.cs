/*
 * Maps the trigger document in a name-change context to the intro view model for that document
 * type, and builds each one from the same four arguments. The seven listed values each get their
 * own class, and any value not listed throws.
 */
using System;
using System.Collections.Generic;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Contract.Steps.Linking;

namespace pribeRel.Presentation.Steps.Linking
{
    public static class LinkingDocumentIntroViewModelCreator
    {
        public static LinkingDocumentIntroViewModel CreateLinkingViewModel(
            INavigationMediator navigationMediator,
            LinkingDocumentIntroStep step,
            IEnumerable<IDocument> documents,
            NameChangeContext nameChangeContext)
        {
            // Example: a context whose TriggerDocument is Medicare yields a
            // MedicareLinkingDocumentIntroViewModel, with the mediator, step, documents and
            // context passed straight through.
            switch (nameChangeContext.TriggerDocument)
            {
                case TriggerDocument.Passport:
                    return new PassportLinkingDocumentIntroViewModel(navigationMediator, step, documents, nameChangeContext);

                case TriggerDocument.DriverLicence:
                    return new DriverLicenceLinkingDocumentIntroViewModel(navigationMediator, step, documents, nameChangeContext);

                case TriggerDocument.Medicare:
                    return new MedicareLinkingDocumentIntroViewModel(navigationMediator, step, documents, nameChangeContext);

                case TriggerDocument.BirthCertificate:
                    return new BirthCertificateLinkingDocumentIntroViewModel(navigationMediator, step, documents, nameChangeContext);

                case TriggerDocument.AustralianVisa:
                    return new AustralianVisaLinkingIntroDocumentViewModel(navigationMediator, step, documents, nameChangeContext);

                case TriggerDocument.ImmiCard:
                    return new ImmiCardLinkingIntroDocumentViewModel(navigationMediator, step, documents, nameChangeContext);

                case TriggerDocument.CitizenshipCertificate:
                    return new CitizenshipCertificateLinkingDocumentIntroViewModel(navigationMediator, step, documents, nameChangeContext);

                default:
                    // A new trigger document type needs its own case here, or opening the linking
                    // intro for it fails at runtime with this exception.
                    throw new ArgumentException("Not a supported trigger document type");
            }
        }
    }
}
