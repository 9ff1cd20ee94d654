/*
 * Submits captured identity documents and personal details to the server, one document kind per
 * method. Each method builds the link specification for its kind from the URI service and hands it
 * to the base class FindLink to get the target ResourceLink. It then passes the caller's model and
 * that link to the repository typed for that kind, returning the repository's BusinessResult
 * unchanged. The component keeps no state of its own between calls beyond its injected
 * dependencies.
 */
namespace pribeRel.Business.Component
{
    using AutoMapper;
    using pribeRel.Business.Contract;
    using pribeRel.Business.Contract.Common.Application;
    using pribeRel.Business.Contract.Common.Process;
    using pribeRel.Business.Contract.Component;
    using pribeRel.Business.Contract.Model;
    using pribeRel.Business.Repository;
    using pribeRel.Business.Specification.Link;
    using pribeRel.Business.Specification.Link.Identity;
    using pribeRel.Services.Uri.Contract;
    using System.Threading.Tasks;

    public class DocumentComponent : BaseComponent, IDocumentComponent
    {
        private readonly IUriService _uriService;
        /// <summary>
        /// Each repository is typed by its request model and the response model its BusinessResult
        /// wraps, so a method's return type is fixed by the repository it calls.
        /// </summary>
        private readonly IRepository<PassportModel, PassportDocumentBusinessResponseModel> _passportRepository;
        private readonly IRepository<CapturePersonalDetailsModel, PersonalDetailsBusinessResponseModel> _personalDetailsRepository;
        private readonly IRepository<MedicareDetailsModel, MedicareDetailsBusinessResponseModel> _medicareRepository;
        private readonly IRepository<DriverLicenceModel, DriverLicenceDocumentBusinessResponseModel> _driverLicenceRepository;
        private readonly IRepository<BirthCertificateModel, BirthCertificateBusinessResponseModel> _birthCertificateRepository;
        private readonly IRepository<AustralianVisaModel, AustralianVisaBusinessResponseModel> _australianVisaRepository;
        private readonly IRepository<ImmiCardModel, ImmiCardBusinessResponseModel> _immiCardRepository;
        private readonly IRepository<CitizenshipCertificateModel, CitizenshipCertificateBusinessResponseModel> _citizenshipCertificateRepository;

        /// <summary>
        /// Dependencies are stored as given; application and mapper go to the base class, which
        /// supplies FindLink.
        /// </summary>
        public DocumentComponent(
            IApplication application,
            IUriService uriService,
            IMapper mapper,
            IRepository<PassportModel, PassportDocumentBusinessResponseModel> passportRepository,
            IRepository<CapturePersonalDetailsModel, PersonalDetailsBusinessResponseModel> personalDetailsRepository,
            IRepository<MedicareDetailsModel, MedicareDetailsBusinessResponseModel> medicareRepository,
            IRepository<DriverLicenceModel, DriverLicenceDocumentBusinessResponseModel> driverLicenceRepository,
            IRepository<BirthCertificateModel, BirthCertificateBusinessResponseModel> birthCertificateRepository,
            IRepository<AustralianVisaModel, AustralianVisaBusinessResponseModel> australianVisaRepository,
            IRepository<ImmiCardModel, ImmiCardBusinessResponseModel> immiCardRepository,
            IRepository<CitizenshipCertificateModel, CitizenshipCertificateBusinessResponseModel> citizenshipCertificateRepository) : base(application, mapper)
        {
            _uriService = uriService;
            _passportRepository = passportRepository;
            _personalDetailsRepository = personalDetailsRepository;
            _medicareRepository = medicareRepository;
            _driverLicenceRepository = driverLicenceRepository;
            _birthCertificateRepository = birthCertificateRepository;
            _australianVisaRepository = australianVisaRepository;
            _immiCardRepository = immiCardRepository;
            _citizenshipCertificateRepository = citizenshipCertificateRepository;
        }

        public async Task<BusinessResult<PersonalDetailsBusinessResponseModel>
            > CreatePersonalDetailsAsync(
            CapturePersonalDetailsModel model)
        {
            // Whatever link FindLink resolves for the personal details specification is passed
            // straight to the create call with no check here.
            var link = FindLink(new PersonalDetailsLinkSpecification(_uriService));
            return await _personalDetailsRepository.CreateAsync(model, link);
        }

        public async Task<BusinessResult<PassportDocumentBusinessResponseModel>
            > CreatePassportDetailsAsync(PassportModel
            passportModel)
        {
            // Passport captures follow the same find-link-then-create pattern, with the passport
            // specification choosing the target.
            var link = FindLink(new PassportLinkSpecification(_uriService));
            return await _passportRepository.CreateAsync(passportModel, link);
        }

        public async Task<BusinessResult<MedicareDetailsBusinessResponseModel>
            > CreateMedicareDetailsAsync(MedicareDetailsModel
            model)
        {
            // The Medicare specification picks the target; the awaited result is returned with no
            // mapping or checks in this component.
            var resourceLinkResponse = FindLink(new MedicareLinkSpecification(_uriService));
            return await _medicareRepository.CreateAsync(model, resourceLinkResponse);
        }

        public async Task<BusinessResult<DriverLicenceDocumentBusinessResponseModel>
            > CreateDriverLicenceDetailsAsync(DriverLicenceModel
            driverLicenceModel)
        {
            // Driver licence details resolve their own specification and go to the driver licence
            // repository.
            var resourceLinkResponse = FindLink(new DriverLicenceLinkSpecification(_uriService));
            return await _driverLicenceRepository.CreateAsync(driverLicenceModel, resourceLinkResponse);
        }

        public async Task<BusinessResult<BirthCertificateBusinessResponseModel>
            > CreateBirthCertificateDetailsAsync(BirthCertificateModel
            birthCertificateModel)
        {
            // Birth certificate captures use their own specification and repository; nothing is
            // shared with the other document kinds.
            var resourceLinkResponse = FindLink(new BirthCertificateLinkSpecification(_uriService));
            return await _birthCertificateRepository.CreateAsync(birthCertificateModel, resourceLinkResponse);
        }

        public async Task<BusinessResult<AustralianVisaBusinessResponseModel>
            > CreateAustralianVisaDetailsAsync(AustralianVisaModel
            australianVisaModel)
        {
            // Visa details resolve the AustralianVisa specification before posting.
            var resourceLinkResponse = FindLink(new AustralianVisaLinkSpecification(_uriService));
            return await _australianVisaRepository.CreateAsync(australianVisaModel, resourceLinkResponse);
        }

        public async Task<BusinessResult<ImmiCardBusinessResponseModel>
            > CreateImmiCardDetailsAsync(ImmiCardModel
            immiCardModel)
        {
            // ImmiCard details use the ImmiCard specification and repository as they stand.
            var resourceLinkResponse = FindLink(new ImmiCardLinkSpecification(_uriService));
            return await _immiCardRepository.CreateAsync(immiCardModel, resourceLinkResponse);
        }

        public async Task<BusinessResult<CitizenshipCertificateBusinessResponseModel>> CreateCitizenshipCertificateAsync(CitizenshipCertificateModel model)
        {
            // Citizenship certificates follow the same pattern, returning the repository result as
            // is.
            var resourceLinkResponse = FindLink(new CitizenshipCertificateLinkSpecification(_uriService));
            return await _citizenshipCertificateRepository.CreateAsync(model, resourceLinkResponse);
        }
    }
}
