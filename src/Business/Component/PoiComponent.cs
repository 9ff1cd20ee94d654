using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    public class PoiComponent : BaseComponent, IPoiComponent
    {
        private readonly IStorage _secureStorage;
        private readonly IRepository<StartPoiModel, PoiResponseModel> _poiRegistrationRepository;
        private readonly IReadableRepository<GetPoiBusinessResponseModel> _poiRepository;
        
        public PoiComponent(IApplication application, IStorage secureStorage, IMapper mapper, IRepository<StartPoiModel, PoiResponseModel> poiRegistrationRepository, IReadableRepository<GetPoiBusinessResponseModel> poiRepository) : base(application, mapper)
        {
            _secureStorage = secureStorage;
            _poiRepository = poiRepository;
            _poiRegistrationRepository = poiRegistrationRepository;
        }

        public async Task<BusinessResult<PoiResponseModel>> StartPoiAsync(StartPoiModel model)
		{
            // Authenticated with credentials, not the caller's choice. The returned ProcessId is
            // what GetPoiAsync later puts in its URL.
            var link = new ResourceLink("/api/v1/poi", "post", AuthenticationType.Credential, TargetType.OpenId);
            var response = await _poiRegistrationRepository.CreateAsync(model, link);
            if (response.Successful)
            {
                //store the user identity for use in subsequent requests
                Application.CurrentSession.SessionProcess.ProcessId = response.Response.ProcessId;
            }
            // Failed results are returned too, and then the session ProcessId keeps its previous
            // value.
            return response;
        }

		public async Task<BusinessResult<GetPoiBusinessResponseModel>> GetPoiAsync(AuthenticationType authenticationType)
		{
            var poiId = GetProcessIdentity();

            var link = new ResourceLink($"/api/v1/poi/{poiId}", "get", authenticationType, TargetType.OpenId);
            var businessResponseModel = await _poiRepository.GetAsync(link);

            //if we are sucessful grab the ip level from the identityModel and store it in the session process
            if (businessResponseModel.Successful)
            {
                // Only a successful read updates ProcessIPLevel, so a failed call leaves the
                // earlier level in place.
                Application.CurrentSession.SessionProcess.ProcessIPLevel = businessResponseModel.Response.Strength;
            }

            return businessResponseModel;
        }
        
        /// <summary>
        /// Uses the session ProcessId first. Secure storage, under the ProcessId key, is used only
        /// when the session value is null, empty or whitespace.
        /// </summary>
        private string GetProcessIdentity()
        {
            // Pre install IDP does not know the Credential ID. We use the ProcessId which is a GUID.
            var poiId = Application.CurrentSession.SessionProcess.ProcessId;

            // Session is not started. Grab the value from the temporary secure storage.
            if (string.IsNullOrWhiteSpace(poiId))
            {
                poiId = _secureStorage.GetValue(StorageKey.ProcessId.ToString());
            }
            return poiId;
        }
    }
}
