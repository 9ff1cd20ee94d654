/*
 * Ties the document repository to the Australian visa models: AustralianVisaModel maps to
 * AustralianVisaDocumentRequestModel for the create call, the server's task is polled by the
 * inherited flow, and the final AustralianVisaDocumentResponseModel maps to
 * AustralianVisaBusinessResponseModel. A failed check comes back as an error result carrying the
 * server's messages and links, not as an exception.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract.Model.Poi.AustralianVisa;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the entity repository for Australian Visa
    /// </summary>
    public class AustralianVisaRepository : DocumentEntityRepository<AustralianVisaModel, AustralianVisaBusinessResponseModel, AustralianVisaDocumentRequestModel, AustralianVisaDocumentResponseModel>
    {
        /// <summary>
        /// Forwards every dependency unchanged; the class adds no behaviour of its own.
        /// </summary>
        public AustralianVisaRepository(IMapper mapper,
                                        ILogger logger,
                                        IAPIGateway apiGateway,
                                        IApplication application,
                                        GetVariationOptionsSpecification variationProcessSpecification,
                                        IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
                                        IIdentityManager identityManager)
            : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }
    }
}
