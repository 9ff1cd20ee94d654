/*
 * Binds EntityRepository to verifying an updated email. A CaptureVerifyUpdateEmailModel maps to
 * VerifyUpdateEmailRequestModel, and the API's VerifyUpdateEmailResponseModel maps back to
 * CaptureVerifyUpdateEmailResponseModel.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Identity.Variation.UpdateEmail;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    public class VerifyUpdateEmailRepository :
        EntityRepository<CaptureVerifyUpdateEmailModel, CaptureVerifyUpdateEmailResponseModel,
            VerifyUpdateEmailRequestModel, VerifyUpdateEmailResponseModel>
    {
        public VerifyUpdateEmailRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway,
            IApplication application) : base(mapper, logger, apiGateway, application)
        {
        }
    }
}
