/*
 * Binds LinkingDocumentRepository to the name change certificate document models and to the change
 * of name certificate API request and response. The business types and API types use different
 * names for the same document, and every operation is inherited from the base class.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.Linking.ChangeOfNameCertificate;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Repository for POD change of name certificate
    /// </summary>
    public class NameChangeCertificateRepository :
    LinkingDocumentRepository<NameChangeCertificateDocumentModel,
    NameChangeCertificateDocumentBusinessResponseModel,
    ChangeOfNameCertificateDocumentRequestModel, ChangeOfNameCertificateDocumentResponseModel>
    {
        /// <summary>
        /// Passes each of the seven dependencies to the base constructor unchanged and in the same
        /// order. It keeps no fields of its own.
        /// </summary>
        public NameChangeCertificateRepository(IMapper mapper,
            ILogger logger,
            IAPIGateway apiGateway,
            IApplication application, GetVariationOptionsSpecification variationProcessSpecification,
            IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
            IIdentityManager identityManager) : base(mapper,
                logger,
                apiGateway,
                application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }
    }
}
