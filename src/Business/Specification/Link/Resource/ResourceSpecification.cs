using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the process's current resource (the document just submitted) is a document created
    /// through the given document link: its URL fits the link's template followed by a document id.
    /// </summary>
    public abstract class ResourceSpecification : Specification<IProcessInformation>
    {
        private readonly IUriService _uriService;
        private readonly string _template;

        protected ResourceSpecification(IUriService uriService, string documentsTemplate)
        {
            _uriService = uriService;
            // Built once here: PassportDocuments gives
            // .../documents/passportDocuments/{documentId}.
            _template = documentsTemplate + LinkTemplates.DocumentId;
        }

        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            var resource = candidate.CurrentProcess.CurrentResource;

            // A null or empty resource is not satisfied and never reaches the URI service.
            return !string.IsNullOrEmpty(resource) && _uriService.Match(_template, resource, LinkTemplates.BaseUri).Match;
        }
    }
}
