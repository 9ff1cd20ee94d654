/*
 * Builds a LinkingProcessDocument from a sequence of resource links.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public interface ILinkingProcessDocumentCreator
    {
        LinkingProcessDocument CreateLinkingDocument(IEnumerable<ResourceLink> links);
    }
}
