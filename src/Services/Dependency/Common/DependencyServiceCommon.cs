/*
 * Builds the application's dependency container by mapping each service interface to an
 * implementation through the inherited Register, RegisterConditional and RegisterCollection calls.
 * The constructor runs InternalRegister, which registers directly and also calls grouped helpers
 * for HTTP services, event handlers, specifications, repositories and components. The HTTP,
 * event-handler, specification and overridable-component groups are virtual, so a subclass can
 * replace or extend them. Apart from the two collections and the self-registration, every
 * registration passes Scope.Request. No service is built while registering; the factory lambdas
 * run only when the container later creates that service.
 */
using AutoMapper;
using pribeRel.Business;
using pribeRel.Business.Common;
using pribeRel.Business.Component;
using pribeRel.Business.Component.Linking;
using pribeRel.Business.Component.Variation;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Mapper;
using pribeRel.Business.Repository;
using pribeRel.Business.Session;
using pribeRel.Business.Specification.Link;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Presentation;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Event;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Event;
using pribeRel.Presentation.Mapper;
using pribeRel.Presentation.Steps.Linking;
using pribeRel.Presentation.States;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Http;
using pribeRel.Services.Cache.Contract;
using pribeRel.Services.Cache.Implementation;
using pribeRel.Services.Connectivity.Common;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Crypto.Common;
using pribeRel.Services.Crypto.Contract;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Dependency.SimpleInjector;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Event.MVVMLight;
using pribeRel.Services.Http;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Http.Contract.Behaviours;
using pribeRel.Services.Http.Implementation;
using pribeRel.Services.Http.Implementation.Behaviours;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Migration;
using pribeRel.Services.Migration.Contract;
using pribeRel.Services.OpenId.Contract;
using pribeRel.Services.OpenId.Implementation;
using pribeRel.Services.Timer.Common;
using pribeRel.Services.Timer.Contract;
using System;
using System.Net.Http;
using FacialVerification = pribeRel.Business.Contract.Model.FacialVerification;
using LogShipperComponent = pribeRel.Business.Component.LogShipperComponent;

namespace pribeRel.Services.Dependency.Common
{
    /// <summary>
    /// Subclasses override the virtual Register* helpers to swap platform-specific implementations
    /// while keeping the shared registrations in InternalRegister.
    /// </summary>
    public class DependencyServiceCommon : DependencyServiceContainer
    {
        /// <summary>
        /// InternalRegister calls virtual methods from here, so a subclass override runs before the
        /// subclass constructor body has executed; overrides must not depend on state set in that
        /// body.
        /// </summary>
        public DependencyServiceCommon()
        {
            InternalRegister();
        }

        /// <summary>
        /// The order below groups related registrations; because factories are deferred lambdas, a
        /// registration may name services that are registered later in this method.
        /// </summary>
        protected void InternalRegister()
        {
            // The lambda builds a new MapperConfiguration with both the business and service
            // profiles each time the container invokes it, so every mapper it creates knows the
            // mappings from both profiles.
            Register<IMapper>(() => new MapperConfiguration(cfg =>
            {
                cfg.AddProfile<BusinessMapperProfile>();
                cfg.AddProfile<ServiceMapperProfile>();
            }).CreateMapper(), Scope.Request);


            // Registered before the HTTP group so crash reporting is among the first services
            // mapped.
            Register<ICrashReporter, CrashReporter>(Scope.Request);

            // Virtual, so a subclass can substitute the HTTP handler, redirection builder or
            // response behaviours.
            RegisterHttpServices();

            // One implementation type serves two interfaces; these are separate registrations, so
            // whether both share an instance depends on how the container applies Scope.Request.
            Register<IApplication, Business.Application>(Scope.Request);
            Register<IProcessInformation, Business.Application>(Scope.Request);

            Register<INavigationMediator, NavigationMediator>(Scope.Request);
            // DefaultStepRepository backs both step lookup and step evaluation through two
            // registrations.
            Register<IStepRepository, DefaultStepRepository>(Scope.Request);
            Register<IStepEvaluator, DefaultStepRepository>(Scope.Request);

            Register<ILinkingProcessDocumentCreator, LinkingProcessDocumentCreator>(Scope.Request);

            // Server events, step events and the handler factory are registered together; the
            // concrete handlers the factory can produce are added by RegisterEventHandlers below.
            Register<IServerEventManager, DefaultServerEventManager>(Scope.Request);
            Register<IStepEventHandler, DefaultStepEventHandler>(Scope.Request);
            Register<IEventHandlerFactory, EventHandlerFactory>(Scope.Request);

            Register<ITokenRegistrationManager, TokenRegistrationManager>(Scope.Request);

            // Virtual, so a subclass can add or replace the concrete event handler types.
            RegisterEventHandlers();

            // These states are registered as their own concrete types, so consumers request them
            // by class rather than by interface.
            Register<DeadEndState, DeadEndState>(Scope.Request);
            Register<LauncherState, LauncherState>(Scope.Request);
            Register<RecoverableDeadEndState, RecoverableDeadEndState>(Scope.Request);
            Register<AccountSetupState, AccountSetupState>(Scope.Request);
            Register<AuthenticateState, AuthenticateState>(Scope.Request);
            Register<VersionUpgradeState, VersionUpgradeState>(Scope.Request);
            Register<EmailState, EmailState>(Scope.Request);
            Register<EmailVerificationState, EmailVerificationState>(Scope.Request);
            Register<PersonalDetailsState, PersonalDetailsState>(Scope.Request);
            Register<ChangePasswordState, ChangePasswordState>(Scope.Request);
            // AuthRequestState is the one state exposed only through the generic handler-state
            // interface for inbound events.
            Register<IEventHandlerState<InboundEventModel>, AuthRequestState>(Scope.Request);
            Register<IStateContext, StateContext>(Scope.Request);

            Register<IRulesEngine, RulesEngine>(Scope.Request);

            // Session and its timed manager are mapped here; the session timer that drives them is
            // registered further down as ITimer.
            Register<ISession, Session>(Scope.Request);
            Register<ISessionManager, TimedSessionManager>(Scope.Request);
            Register<ILinkCreator, LinkCreator>(Scope.Request);
            Register<IIdentityManager, IdentityManager>(Scope.Request);
            Register<ICredentialQualifierFactory, CredentialQualifierFactory>(Scope.Request);

            // Two implementations of the same interface are registered side by side, each under
            // its own string; a consumer must use one of these exact strings to select an
            // implementation.
            RegisterConditional<IAuthenticationProvider, OpenIdAuthenticationProvider>("openIdAuthenticationProvider", Scope.Request);
            RegisterConditional<IAuthenticationProvider, SelfAssertedAuthenticationProvider>("selfAssertedAuthenticationProvider", Scope.Request);

            // Virtual, so a subclass can change which specification types are available.
            RegisterSpecifications();

            // Repositories are registered before components, and RegisterComponents ends by
            // calling the virtual RegisterOverridableComponents.
            RegisterRepositories();
            RegisterComponents();

            Register<IEventService, MvvmEventService>(Scope.Request);

            Register<ITimer, SessionManageTimer>(Scope.Request);
            Register<IConnectivity, ConnectivityCommon>(Scope.Request);
            Register<IConnectivityTimer, ConnectivityTimer>(Scope.Request);
            Register<IApiService, ApiService>(Scope.Request);
            Register<IOpenIdService, OpenIdService>(Scope.Request);
            Register<ISessionHandler, AuthenticatedSessionHandler>(Scope.Request);
            // The same generic cache provider is closed over two response models, giving version
            // data and variation options separate caches.
            Register<ICacheProvider<VersionResponseModel>, TransientCacheProvider<VersionResponseModel>>(Scope.Request);
            Register<ICacheProvider<VariationsBusinessResponseModel>, TransientCacheProvider<VariationsBusinessResponseModel>>(Scope.Request);
            // CredentialReplacer also backs ICredentialReplacer in RegisterOverridableComponents;
            // the two registrations are independent, so overriding one does not change the other.
            Register<IUnitOfWork, CredentialReplacer>(Scope.Request);

            Register<IApplicationContextFactory, ApplicationContextFactory>(Scope.Request);
            Register<IMigrationStepsHandler, MigrationStepsHandler>(Scope.Request);
            Register<IDateTimeExpiryValidator, CertificateExpiryValidator>(Scope.Request);
            Register<ICryptoService, NativeCryptoService>(Scope.Request);
            Register<INativeCryptographyRepository, NativeCredentialRepository>(Scope.Request);
            Register<ICertificateFactory, CertificateFactory>(Scope.Request);
            // The container registers itself as an instance so services can depend on
            // IDependencyService; this registration passes no scope.
            Register<IDependencyService>(this);
        }

        /// <summary>
        /// The handlers are registered as their own concrete types, so they can be requested by
        /// class.
        /// </summary>
        protected virtual void RegisterEventHandlers()
        {
            Register<AuthenticationEventHandler, AuthenticationEventHandler>(Scope.Request);
            Register<RenewalRequiredEventHandler, RenewalRequiredEventHandler>(Scope.Request);
            Register<CredentialBoundEventHandler, CredentialBoundEventHandler>(Scope.Request);
        }

        /// <summary>
        /// Both link specifications are self-registered; variation creation is a collection so more
        /// variation specifications can be appended to the array.
        /// </summary>
        protected virtual void RegisterSpecifications()
        {
            Register<GetVariationOptionsSpecification, GetVariationOptionsSpecification>(Scope.Request);
            Register<PoiLinkSpecification, PoiLinkSpecification>(Scope.Request);
            // The collection currently holds one type, so anything resolving all
            // CreateVariationSpecification instances gets just the email variation.
            RegisterCollection<CreateVariationSpecification>(new Type[]
            {
                typeof(CreateEmailVariationSpecification)
            });
        }

        /// <summary>
        /// Overriding this method replaces the whole HTTP group, so an override has to register
        /// IHttpService and its collaborators itself.
        /// </summary>
        protected virtual void RegisterHttpServices()
        {
            // Anything resolving HttpClientHandler receives the PinnedCertificateClientHandler
            // subclass rather than the base handler.
            Register<HttpClientHandler, PinnedCertificateClientHandler>(Scope.Request);
            Register<IRedirectionRequestBuilder, RedirectionRequestBuilder>(Scope.Request);
            // Post-response behaviours form a collection; the single entry is the date-time
            // synchronisation behaviour.
            RegisterCollection<PostResponseBehaviour>(new Type[]
            {
                typeof(DateTimeSynchronisationBehaviour)
            });
            // HttpService is registered after the handler, builder and behaviours it sits beside
            // in this group.
            Register<IHttpService, HttpService>(Scope.Request);
        }

        /// <summary>
        /// Private and non-virtual, so subclasses cannot change repository mappings through this
        /// method.
        /// </summary>
        void RegisterRepositories()
        {
            // EventRepository satisfies both the readable and the read-write event repository
            // contracts through separate registrations.
            Register<IReadableRepository<InboundEventModel>, EventRepository>(Scope.Request);
            Register<IRepository<EmptyRequestModel, InboundEventModel>, EventRepository>(Scope.Request);
            Register<IReadableRepository<TermsAndConditionsBusinessResponseModel>, TermsAndConditionsRepository>(Scope.Request);
            Register<IReadableRepository<VariationsBusinessResponseModel>, VariationOptionsRepository>(Scope.Request);
            Register<IReadableRepository<VersionResponseModel>, VersionRepository>(Scope.Request);
            Register<IReadableRepository<GetPoiBusinessResponseModel>, PoiProcessRepository>(Scope.Request);
            // LinkingProcessRepository is also registered below as the read-write repository for
            // the same response model with an empty request.
            Register<IReadableRepository<GetLinkingProcessBusinessResponseModel>, LinkingProcessRepository>(Scope.Request);
            Register<IRepository<AustralianVisaModel, AustralianVisaBusinessResponseModel>, AustralianVisaRepository>(Scope.Request);
            Register<IRepository<BirthCertificateModel, BirthCertificateBusinessResponseModel>, BirthCertificateRepository>(Scope.Request);
            Register<IRepository<CitizenshipCertificateModel, CitizenshipCertificateBusinessResponseModel>, CitizenshipCertificateRepository>(Scope.Request);
            Register<IRepository<CredentialRequestModel, CredentialResponseModel>, CredentialRepository>(Scope.Request);
            Register<IReadableRepository<CredentialIssueStatementResponseModel>, CredentialIssueStatementRepository>(Scope.Request);
            Register<IRepository<IdentityDeviceModel, EmptyResponseModel>, DeviceRegistrationEntityRepository>(Scope.Request);
            Register<IRepository<DriverLicenceModel, DriverLicenceDocumentBusinessResponseModel>, DriverLicenceRepository>(Scope.Request);
            Register<IRepository<CaptureEmailModel, BusinessTaskResponseModel>, EmailRepository>(Scope.Request);
            Register<IRepository<CaptureEmailVerificationModel, EmailVerificationResponseModel>, EmailVerificationRepository>(Scope.Request);
            // Several repositories take EmptyRequestModel as their request type; the response type
            // alone tells these generic registrations apart.
            Register<IRepository<EmptyRequestModel, PoiResponseModel>, EmailTaskRepository>(Scope.Request);
            Register<IRepository<OutboundEventModel, EventCreateBusinessResponseModel>, EventCreateEntityRepository>(Scope.Request);
            Register<IRepository<ImmiCardModel, ImmiCardBusinessResponseModel>, ImmiCardRepository>(Scope.Request);
            Register<IRepository<EmptyRequestModel, GetLinkingProcessBusinessResponseModel>, LinkingProcessRepository>(Scope.Request);
            Register<IRepository<LogShippingBusinessRequestModel, LogShippingBusinessResponseModel>, LogShipperRepository>(Scope.Request);
            Register<IRepository<MarriageCertificateDocumentModel, MarriageCertificateDocumentBusinessResponseModel>, MarriageCertificateRepository>(Scope.Request);
            Register<IRepository<MedicareDetailsModel, MedicareDetailsBusinessResponseModel>, MedicareRepository>(Scope.Request);
            Register<IRepository<NameChangeCertificateDocumentModel, NameChangeCertificateDocumentBusinessResponseModel>, NameChangeCertificateRepository>(Scope.Request);
            Register<IRepository<PassportModel, PassportDocumentBusinessResponseModel>, PassportRepository>(Scope.Request);
            Register<IRepository<CapturePersonalDetailsModel, PersonalDetailsBusinessResponseModel>, PersonalDetailsRepository>(Scope.Request);
            Register<IRepository<StartPoiModel, PoiResponseModel>, PoiRegistrationProcessRepository>(Scope.Request);
            Register<IRepository<EmptyRequestModel, BusinessTaskResponseModel>, TaskRepository>(Scope.Request);
            Register<IRepository<EmptyRequestModel, VariationResponseModel>, VariationOptionRepository>(Scope.Request);
            Register<IRepository<CaptureUpdateEmailModel, UpdateEmailTaskResponseModel>, UpdateEmailRepository>(Scope.Request);
            Register<IRepository<CaptureVerifyUpdateEmailModel, CaptureVerifyUpdateEmailResponseModel>, VerifyUpdateEmailRepository>(Scope.Request);
            Register<IRepository<EmptyRequestModel, UpdateEmailTaskResponseModel>, ChangeUpdateEmailRepository>(Scope.Request);
            Register<IRepository<EmptyRequestModel, CancelVerifyEmailResponseModel>, CancelUpdateEmailRepository>(Scope.Request);
            Register<IRepository<CredentialRenewalModel, EmptyBusinessResponseModel>, CredentialRenewalRepository>(Scope.Request);
            // FacialVerification here is the namespace alias declared at the top, used to tell
            // these request and response models apart.
            Register<IRepository<FacialVerification.FacialVerificationProcessBusinessRequestModel, FacialVerification.FacialVerificationProcessBusinessResponseModel>, FacialVerificationProcessRepository>(Scope.Request);
            Register<IRepository<FacialVerification.FacialVerificationValidationBusinessRequestModel, FacialVerification.FacialVerificationValidationBusinessResponseModel>, FacialVerificationValidationRepository>(Scope.Request);
            // CredentialQualifierFactory also backs ICredentialQualifierFactory in
            // InternalRegister, so one class serves both the factory and repository contracts.
            Register<ICredentialQualifierRepository, CredentialQualifierFactory>(Scope.Request);
            Register<IRenewalP10Repository, RenewalP10Repository>(Scope.Request);
            // As with the authentication providers, two gateway implementations coexist under
            // different strings, and a consumer must use one of these exact strings to select a
            // gateway.
            RegisterConditional<IAPIGateway, APIGateway>("apiGateway", Scope.Request);
            RegisterConditional<IAPIGateway, AnonymousAPIGateway>("anonymousApiGateway", Scope.Request);
        }

        /// <summary>
        /// Private, but its final step calls the virtual RegisterOverridableComponents, so
        /// subclasses can change only that subset of components.
        /// </summary>
        void RegisterComponents()
        {
            Register<IAuthenticationComponent, AuthenticationComponent>(Scope.Request);
            Register<IIdentityComponent, IdentityComponent>(Scope.Request);
            Register<ILinkingDocumentComponent, LinkingDocumentComponent>(Scope.Request);
            Register<ILinkingProcessComponent, LinkingProcessComponent>(Scope.Request);
            Register<IVersionComponent, VersionComponent>(Scope.Request);
            Register<ITermsAndConditionsComponent, TermsAndConditionsComponent>(Scope.Request);
            Register<IPoiComponent, PoiComponent>(Scope.Request);
            Register<IEmailComponent, EmailComponent>(Scope.Request);
            Register<IEmailVerificationComponent, EmailVerificationComponent>(Scope.Request);
            Register<ICredentialComponent, CredentialComponent>(Scope.Request);
            Register<ICryptoComponent, CryptoComponent>(Scope.Request);
            Register<IDocumentComponent, DocumentComponent>(Scope.Request);
            Register<IOutboundEventComponent, OutboundEventComponent>(Scope.Request);
            Register<IEventComponent, EventComponent>(Scope.Request);
            Register<IVariationsComponent, VariationComponent>(Scope.Request);
            // Built by a factory rather than by type mapping; the four Resolve calls run only when
            // the listener is created, so ILogger, IApplication, IMapper and IEventComponent must
            // all be resolvable at that time.
            Register<IEventListenerComponent>(() => new PollingEventListenerComponent(Resolve<ILogger>(), Resolve<IApplication>(), Resolve<IMapper>(), Resolve<IEventComponent>()),
                Scope.Request);
            // LogShipperComponent on the left of the dot is the namespace alias from the top of
            // the file, which makes the class name unambiguous.
            Register<ILogShipperComponent, LogShipperComponent.LogShipperComponent>(Scope.Request);
            Register<IPasswordManager, PasswordManager>(Scope.Request);
            Register<IUpdateEmailComponent, UpdateEmailComponent>(Scope.Request);
            Register<IFacialVerificationProcessComponent, FacialVerificationProcessComponent>(Scope.Request);
            // Called last, so a subclass's registrations are made after every other component
            // registration.
            RegisterOverridableComponents();
        }

        /// <summary>
        /// Device registration, token handling, local credentials, OpenID, migration, credential
        /// replacement and device activity timing are the components a subclass may swap.
        /// </summary>
        protected virtual void RegisterOverridableComponents()
        {
            Register<IDeviceRegistrationComponent, DeviceRegistrationComponent>(Scope.Request);
            Register<ITokenServiceComponent, TokenServiceComponent>(Scope.Request);
            Register<ILocalCredentialComponent, LocalCredentialComponent>(Scope.Request);
            Register<IOpenIdComponent, OpenIdComponent>(Scope.Request);
            Register<ITokenStorageComponent, TokenStorageComponent>(Scope.Request);
            Register<IMigrationHandler, MigrationHandler>(Scope.Request);
            Register<ICredentialReplacer, CredentialReplacer>(Scope.Request);
            Register<IDeviceActivityTimer, DeviceActivityTimer>(Scope.Request);
        }
    }
}
