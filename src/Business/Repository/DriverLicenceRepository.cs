/*
 * Driver licence submissions use the document create-and-poll flow: DriverLicenceModel maps to
 * DriverLicenceDocumentRequestModel, the returned task is polled through its Check link, and the
 * finished DriverLicenceDocumentResponseModel maps to DriverLicenceDocumentBusinessResponseModel.
 * A Failed task comes back as an error result holding the server's messages and links.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.Poi.DriverLicence;
using pribeRel.Services.Api.Contract.Model.Poi.DriverLicenceDetails;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the entity repository for Driver Licence
    /// </summary>
    public class DriverLicenceRepository : DocumentEntityRepository<DriverLicenceModel, DriverLicenceDocumentBusinessResponseModel, DriverLicenceDocumentRequestModel, DriverLicenceDocumentResponseModel>
    {
        /// <summary>
        /// The shared repository dependencies are forwarded to the document base, which drives the
        /// whole create, poll and failure handling.
        /// </summary>
        public DriverLicenceRepository(IMapper mapper,
                                        ILogger logger,
                                        IAPIGateway apiGateway,
                                        IApplication application,
                                        GetVariationOptionsSpecification variationProcessSpecification,
                                        IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
                                        IIdentityManager identityManager,
                                        IApiService apiService,
                                        ITokenServiceComponent tokenServiceComponent)
            : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }
    }
}
