/*
 * Turns a dashboard document into the view that shows it, choosing the view class by the
 * document's runtime type. There are two parallel groups of document types: plain documents and
 * linking-process documents. Each type in a group gets its own view class. Every call builds a new
 * view from the context stored at construction, so views are never shared or cached. A caller that
 * adds a new document type must also add a branch here.
 */
using pribeRel.Droid.Steps.Dashboard;
using pribeRel.Droid.Steps.Dashboard.Documents;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using EnsureThat;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    public class DashboardDocumentViewFactory : IDashboardDocumentViewFactory
    {
        /// <summary>
        /// Context captured once and used for every view the factory creates, for as long as the
        /// factory lives.
        /// </summary>
        private Android.Content.Context _context;

        public DashboardDocumentViewFactory(Android.Content.Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Tests the document against each known type in turn and returns a freshly constructed
        /// view for the first match.
        /// </summary>
        public DashboardDocumentView CreateDocumentView(IDocument document)
        {
            // Stays null unless one of the type tests below matches.
            DashboardDocumentView documentView = null;
            // The first matching is-test wins, so a type that derives from a type listed earlier
            // would be taken by the earlier branch; keep more derived types above their bases.
            if (document is AustralianVisaDocument) documentView = new DashboardDocumentAustralianVisaView(_context);
            else if (document is BirthCertificateDocument) documentView = new DashboardDocumentBirthCertificateView(_context);
            else if (document is CitizenshipCertificateDocument) documentView = new DashboardDocumentCitizenshipCertificateView(_context);
            else if (document is DriverLicenceDocument) documentView = new DashboardDocumentDriverLicenceView(_context);
            else if (document is ImmiCardDocument) documentView = new DashboardDocumentImmiCardView(_context);
            else if (document is MedicareDocument) documentView = new DashboardDocumentMedicareView(_context);
            else if (document is PassportDocument) documentView = new DashboardDocumentPassportView(_context);
            // Linking
            else if (document is AustralianVisaLinkingProcessDocument) documentView = new DashboardLinkingDocumentAustralianVisaView(_context);
            else if (document is BirthCertificateLinkingProcessDocument) documentView = new DashboardLinkingDocumentBirthCertificateView(_context);
            else if (document is CitizenshipCertificateLinkingProcessDocument) documentView = new DashboardLinkingDocumentCitizenshipView(_context);
            else if (document is DriverLicenceLinkingProcessDocument) documentView = new DashboardLinkingDocumentDriverLicenceView(_context);
            else if (document is ImmiCardLinkingProcessDocument) documentView = new DashboardLinkingDocumentImmiCardView(_context);
            else if (document is MedicareLinkingProcessDocument) documentView = new DashboardLinkingDocumentMedicareView(_context);
            else if (document is PassportLinkingProcessDocument) documentView = new DashboardLinkingDocumentPassportView(_context);
            Ensure.That(documentView != null);
            return documentView;
        }
    }
}
