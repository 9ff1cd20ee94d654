/*
 * Runs the facial verification steps of a process: starting the verification, then validating its
 * token. Starting posts the request to a link resolved from an FVS link specification. Validation
 * posts the token to a link supplied by the caller, then follows the returned next-process link to
 * read the POI record. It stores that record's strength in the session process before handing back
 * the validation result.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.FacialVerification;
using pribeRel.Business.Repository;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;
using System;
using System.Threading.Tasks;

namespace pribeRel.Business.Component
{
    public class FacialVerificationProcessComponent : BaseComponent, IFacialVerificationProcessComponent
    {
        private readonly IRepository<FacialVerificationProcessBusinessRequestModel, FacialVerificationProcessBusinessResponseModel> _fvsStartProcessRepository;
        private readonly IRepository<FacialVerificationValidationBusinessRequestModel, FacialVerificationValidationBusinessResponseModel> _fvsValidationsRepository;
        private readonly IUriService _uriService;
        /// <summary>
        /// Read-only repository, used only to fetch the POI record after a successful validation.
        /// </summary>
        private readonly IReadableRepository<GetPoiBusinessResponseModel> _poiRepository;
        public FacialVerificationProcessComponent(
            IApplication application,
            IMapper mapper,
            IRepository<FacialVerificationProcessBusinessRequestModel, FacialVerificationProcessBusinessResponseModel> fvsStartProcessRepository,
            IRepository<FacialVerificationValidationBusinessRequestModel, FacialVerificationValidationBusinessResponseModel> fvsValidationsRepository,
            IUriService uriService,
            IReadableRepository<GetPoiBusinessResponseModel> poiRepository) : base(application, mapper)
        {
            _fvsStartProcessRepository = fvsStartProcessRepository;
            _fvsValidationsRepository = fvsValidationsRepository;
            _uriService = uriService;
            _poiRepository = poiRepository;
        }


        public async Task<BusinessResult<FacialVerificationProcessBusinessResponseModel>> StartFacialVerificationProcessAsync(FacialVerificationProcessBusinessRequestModel request)
        {
            // The specification is built from the URI service on each call and passed to the base
            // class's FindLink, which picks the link the start request is posted to.
            var linkSpecification = new FVSLinkSpecification(this._uriService);
            var link = FindLink(linkSpecification);

            return await this._fvsStartProcessRepository.CreateAsync(request, link);
        }

        public async Task<BusinessResult<FacialVerificationValidationBusinessResponseModel>> ValidateFacialVerificationTokenAsync(FacialVerificationValidationBusinessRequestModel request, ResourceLink link)
        {
            // Start The Facial Verification
            var validateResult = await this._fvsValidationsRepository.CreateAsync(request, link);

            // If there's an error, return the error
            if (validateResult.HasError)
            {
                // A failed validation is copied into a fresh result of the same type that carries
                // only the error, and the POI lookup is skipped.
                return new BusinessResult<FacialVerificationValidationBusinessResponseModel>(validateResult.Error);
            }

            // Validation was a sucess, get the POI
            var poiResult = await this._poiRepository.GetAsync(validateResult.Response.GetNextProcessLink);
            
            // If there is an error, return the error
            if (poiResult.HasError)
            {
                // The POI error is rewrapped in the validation result type, so callers get one
                // result type whichever step failed; ProcessIPLevel in the session is written only
                // when both calls succeed, and the method then returns the validation result, not
                // the POI result.
                return new BusinessResult<FacialVerificationValidationBusinessResponseModel>(poiResult.Error);
            }

            // Set the Result
            this.Application.CurrentSession.SessionProcess.ProcessIPLevel = poiResult.Response.Strength;

            // Return the result 
            return validateResult;
        }
    }
}
