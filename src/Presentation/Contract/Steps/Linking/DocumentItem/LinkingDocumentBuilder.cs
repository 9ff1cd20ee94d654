/*
 * Turns business states into the documents a user may offer to link their names. FromState maps
 * each authorised certificate state to a new document, and FromStates gathers the results, drops
 * duplicates and sorts them so marriage certificates come before change of name certificates.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Presentation.Contract.Steps.Linking.DocumentItem
{
    public class LinkingDocumentBuilder
    {
        /// <summary>
        /// Sort key for FromStates: the index of a document's type, so a type not listed gets -1
        /// and sorts ahead of both.
        /// </summary>
        private static readonly IList<System.Type> OrderedDocumentTypes = new List<System.Type>
        {
            typeof(MarriageCertificateDocument),
            typeof(NameChangeCertificateDocument)
        };

        private readonly IEnumerable<Capability> _capabilities;

        public LinkingDocumentBuilder(IEnumerable<Capability> capabilities) => _capabilities = capabilities;

        public IEnumerable<IDocument> FromStates(IEnumerable<BusinessState> states)
        {
            // Duplicates are dropped only where IDocument equality treats two instances as equal.
            var hashSet = new HashSet<IDocument>();
            foreach (var state in states)
            {
                var document = FromState(state);
                if (document != null)
                {
                    hashSet.Add(document);
                }
            }

            // E.g. NameChangeCertificateAuthorised then MarriageCertificateAuthorised yields the
            // marriage document (index 0) before the change of name one (index 1).
            return hashSet.OrderBy(doc => OrderedDocumentTypes.IndexOf(doc.GetType())).ToList();
        }

        public IDocument FromState(BusinessState state)
        {
            switch (state)
            {
                case BusinessState.NameChangeCertificateAuthorised:
                    return new NameChangeCertificateDocument();
                case BusinessState.MarriageCertificateAuthorised:
                    return new MarriageCertificateDocument();
            }

            // Any other state yields null, which FromStates skips.
            return null;
        }
    }
}
