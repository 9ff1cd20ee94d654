/*
 * Registers an identity device through the plain EntityRepository create and delete calls, with no
 * task polling and an empty response model on both sides. Its only change is reply processing,
 * which is replaced outright without calling the base.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.IdentityDevice;
using pribeRel.Services.Log.Contract;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides an entity repository for Device Registration
    /// </summary>
    public class DeviceRegistrationEntityRepository : EntityRepository<IdentityDeviceModel, EmptyResponseModel, IdentityDeviceRequestModel, EmptyApiResponseModel>
    {
        public DeviceRegistrationEntityRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway, IApplication application) : base(mapper, logger, apiGateway, application)
        {
        }

        /// <summary>
        /// Replaces the base processing entirely: the reply is either wrapped as an error or
        /// mapped, with no session process or link updates here.
        /// </summary>
        protected override async Task<Contract.BusinessResult<T>> ProcessApiResponseAsync<T, E>(ApiResult<E> result, string currentResource)
        {
            //business rules only applying when successful
            if (!result.IsSuccessful)
            {
                // The error's api links and messages are mapped to business types for the
                // BusinessErrorModel.
                var links = Mapper.Map<IEnumerable<Contract.Common.Process.ResourceLink>>(result.Error.Links);
                var messages = Mapper.Map<IEnumerable<Contract.Common.Application.Message>>(result.Error.Messages);

                return new Contract.BusinessResult<T>(new BusinessErrorModel(messages, links));
            }

            // The whole ApiResult, not just its Resource, is handed to the mapper.
            return new Contract.BusinessResult<T>(Mapper.Map<T>(result));
        }
    }
}
