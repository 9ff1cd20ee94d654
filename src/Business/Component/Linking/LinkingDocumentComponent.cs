/*
 * Submits a marriage certificate or a change-of-name certificate to the server. Each method picks
 * its target from the links passed in, using a link specification built over the URI service. It
 * then hands the model and that link to the repository for its document type. The two paths share
 * only the URI service and differ in specification, repository and response model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Component.Linking
{
    /// <summary>
    /// Submits the documents that link a changed name (marriage or change-of-name certificate)
    /// to the links of the name linking process.
    /// </summary>
    public class LinkingDocumentComponent : BaseComponent, ILinkingDocumentComponent
    {
        private readonly IUriService _uriService;
        private readonly IRepository<MarriageCertificateDocumentModel, MarriageCertificateDocumentBusinessResponseModel> _marriageCertificateRepository;
        private readonly IRepository<NameChangeCertificateDocumentModel, NameChangeCertificateDocumentBusinessResponseModel> _nameChangeCertificateRepository;

        public LinkingDocumentComponent(
            IApplication application,
            IMapper mapper,
            IUriService uriService,
            IRepository<MarriageCertificateDocumentModel, MarriageCertificateDocumentBusinessResponseModel> marriageCertificateRepository,
            IRepository<NameChangeCertificateDocumentModel, NameChangeCertificateDocumentBusinessResponseModel> nameChangeCertificateRepository) : base(application, mapper)
        {
            _uriService = uriService;
            _marriageCertificateRepository = marriageCertificateRepository;
            _nameChangeCertificateRepository = nameChangeCertificateRepository;
        }

        public async Task<BusinessResult<MarriageCertificateDocumentBusinessResponseModel>> CreateMarriageCertificateDocumentAsync(
            MarriageCertificateDocumentModel model, IEnumerable<ResourceLink> links)
        {
            // The specification picks the marriage-certificate link out of the caller's links, so
            // the caller must pass the links of the current linking process and not a link it made
            // itself.
            var link = GetLink(new MarriageCertificateLinkSpecification(_uriService), links);
            return await _marriageCertificateRepository.CreateAsync(model, link);
        }

        public async Task<BusinessResult<NameChangeCertificateDocumentBusinessResponseModel>> CreateNameChangeCertificateDocumentAsync(
            NameChangeCertificateDocumentModel model, IEnumerable<ResourceLink> links)
        {
            // The same lookup as for the marriage certificate, but with the change-of-name
            // specification, so each document type goes only to its own link.
            var link = GetLink(new ChangeOfNameCertificateLinkSpecification(_uriService), links);
            return await _nameChangeCertificateRepository.CreateAsync(model, link);
        }
    }
}
