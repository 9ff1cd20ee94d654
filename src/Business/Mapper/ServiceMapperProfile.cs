/*
 * Registers AutoMapper conversions between the business-layer contract models and the API-layer
 * contract models, in both directions. The constructor calls one private registration method per
 * area, and each method adds one or more CreateMap entries. Outgoing requests mostly copy members
 * by name or through explicit ForMember rules, with small string helpers that normalise gender,
 * Medicare card type and expiry date. Incoming responses mostly use ConvertUsing lambdas that call
 * the business model's constructor. Nested Links, Messages and enums inside those lambdas go back
 * through context.Mapper, so they resolve against other maps when the mapping runs.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.FacialVerification;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Credential;
using pribeRel.Services.Api.Contract.Model.Event;
using pribeRel.Services.Api.Contract.Model.FacialVerification;
using pribeRel.Services.Api.Contract.Model.Identity.Variation;
using pribeRel.Services.Api.Contract.Model.Identity.Variation.UpdateEmail;
using pribeRel.Services.Api.Contract.Model.IdentityDevice;
using pribeRel.Services.Api.Contract.Model.Linking;
using pribeRel.Services.Api.Contract.Model.Linking.ChangeOfNameCertificate;
using pribeRel.Services.Api.Contract.Model.Linking.MarriageCertificate;
using pribeRel.Services.Api.Contract.Model.Poi;
using pribeRel.Services.Api.Contract.Model.Poi.AustralianVisa;
using pribeRel.Services.Api.Contract.Model.Poi.BirthCertificate;
using pribeRel.Services.Api.Contract.Model.Poi.CitizenshipCertificate;
using pribeRel.Services.Api.Contract.Model.Poi.DriverLicence;
using pribeRel.Services.Api.Contract.Model.Poi.ImmiCard;
using pribeRel.Services.Api.Contract.Model.Poi.MedicareDetails;
using pribeRel.Services.Api.Contract.Model.Poi.Passport;
using pribeRel.Services.Api.Contract.Model.Poi.PersonalDetails;
using pribeRel.Services.Api.Contract.Model.Poi.Register;
using pribeRel.Services.Api.Contract.Model.Poi.TermsAndConditions;
using pribeRel.Services.Api.Contract.Model.System.LogShipping;
using pribeRel.Services.Api.Contract.Model.System.Version;
using pribeRel.Services.Crypto.Contract.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Business.Mapper
{
    /// <summary>
    /// Service mapper profile class
    /// </summary>
    public class ServiceMapperProfile : Profile
    {
        /// <summary>
        /// Profile constructor
        /// </summary>
        public ServiceMapperProfile()
        {
            // The order of these calls does not affect the result, because every map is registered
            // before any mapping runs. The context.Mapper calls inside the conversion lambdas are
            // looked up at mapping time. Some source types are registered more than once, such as
            // StringResponseModel, BaseTaskResponseModel and InboundEventModel. In each case the
            // destination type requested by the caller decides which conversion is used.
            LinkMap();
            MessageMap();

			// POI Email
            EmailModelMap();
            EmailVerificationModelMap();
            RegisterPOIModelMap();

			// Version Alert
			AlertMap();
			VersionResponseModelMap();

			// get POI
			TermsAndConditionsMap();

			// Credential request
			CredentialRequestModelMap();
			CredentialResponseModelMap();
			CredentialIssueStatementResponseModelMap();
			CredentialRenewalModelMap();

            // capture POI email verification
            CaptureEmailVerificationResponseModelMap();

			// create crypto result
			CreateCryptoResultMap();

			// credential task
			CredentialTaskResponseModelMap();
			TaskResponseModelMap();
			BaseTaskResponseModelMap();

			// POI documents
			PersonalDetailsModelMap();
			PassportDetailsModelMap();
			GetPoiModelMap();
			PoiResponseModelMap();

            // version variations
            GetVariationsMap();
            GetVariationMap();

			MedicareDetailsModelMap();
			DriverLicenceDetailsModelMap();

			// Device registration
			DeviceRegistrationModelMap();

			//Events
			EventResponseModelMap();
			EventCreateRequestModelMap();
			EventCreateResponseModelMap();

			//Log Shipping
			LogShippingRequestModelMap();
			LogShippingResponseModelMap();

			// Empty request and response models
			EmptyRequestModelMap();
			EmptyResponseModelMap();

			BirthCertificateDetailsModelMap();

			//Linking
			LinkingProcessModelMap();
			MarriageCertificateDetailsModelMap();
			ChangeOfNameCertificateDetailsModelMap();

			AustralianVisaDetailsModelMap();
			ImmiCardDetailsModelMap();
            CitizenshipCertificateModelMap();

            // update email
            UpdateEmailModelMap();
            VerifyUpdateEmailModelMap();
            CancelVerifyUpdateEmailModelMap();

            // facial verification
            FacialVerificationProcessModelMap();
            FacialVerificationValidationModelMap();

            //Event
            CreateEventModelMap();
        }

        /// <summary>
        /// Converts links in both directions. Nearly every response conversion below depends on
        /// these maps for its Links collection.
        /// </summary>
        private void LinkMap()
        {
            // The incoming dest is ignored and a new ResourceLink is always built through its
            // constructor. AuthType and TargetType are converted to the business enums through the
            // mapper's enum handling. The `dest =` assignment only supplies the lambda's return
            // value; the same pattern recurs throughout the file.
            this.CreateMap<Services.Api.Contract.Model.Link, Business.Contract.Common.Process.ResourceLink>()
                .ConvertUsing((src, dest, context) => dest = new ResourceLink(
                    src.Location, src.Method,  context.Mapper.Map<Business.Contract.Common.Process.AuthenticationType>(src.AuthType), context.Mapper.Map<Business.Contract.Common.Process.TargetType>(src.TargetType)));

            // The reverse direction renames each member explicitly: Url to Location, Verb to
            // Method, Target to TargetType and AuthenticationMethod to AuthType. These rules have
            // to stay in step with the constructor arguments above, or a link would not survive a
            // round trip.
            this.CreateMap<Business.Contract.Common.Process.ResourceLink, Services.Api.Contract.Model.Link>()
                .ForMember(dest => dest.Location, opt => opt.MapFrom(src => src.Url))
                .ForMember(dest => dest.Method, opt => opt.MapFrom(src => src.Verb))
                .ForMember(dest => dest.TargetType, opt => opt.MapFrom(src => src.Target))
                .ForMember(dest => dest.AuthType, opt => opt.MapFrom(src => src.AuthenticationMethod));
        }

        private void EmptyRequestModelMap()
        {
            // Copies by member-name convention; any destination member without a same-named source
            // member keeps its default.
            this.CreateMap<EmptyRequestModel, EmptyApiRequestModel>();
        }

        private void EmptyResponseModelMap()
        {
            // Only the ResourceLocation of the API result is carried over; the empty payload
            // inside the result is dropped.
            this.CreateMap<ApiResult<EmptyApiResponseModel>, EmptyResponseModel>()
                .ConvertUsing((src, dest) => dest = new EmptyResponseModel(src.ResourceLocation));

            // Nothing from the string response is kept. The same source type maps to
            // LogShippingBusinessResponseModel in LogShippingResponseModelMap, and there the Data
            // value is kept.
            this.CreateMap<StringResponseModel, EmptyBusinessResponseModel>()
                .ConvertUsing((src, dest) => dest = new EmptyBusinessResponseModel());
        }

        private void CredentialRequestModelMap()
        {
            // Both types are named CredentialRequestModel, so fully qualified names select the
            // direction: business to API, copied by member-name convention.
            this.CreateMap<Business.Contract.Model.CredentialRequestModel, Services.Api.Contract.Model.Credential.CredentialRequestModel>();
        }

        private void CredentialIssueStatementResponseModelMap()
        {
            // CredentialToken and P7 are passed through unchanged; only the links need conversion,
            // through the Link map.
            this.CreateMap<Services.Api.Contract.Model.Credential.CredentialIssueStatementResponseModel, Business.Contract.Model.CredentialIssueStatementResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.CredentialIssueStatementResponseModel(
                    src.CredentialToken, src.P7, context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links)));
        }

        private void CredentialRenewalModelMap()
        {
            // Convention copy of same-named members from the renewal model into the API request.
            this.CreateMap<CredentialRenewalModel, CredentialRenewalRequestModel>();
        }

        private void CredentialResponseModelMap()
        {
            // Builds the business model from CredentialToken and P7 alone through its two-argument
            // constructor.
            this.CreateMap<Services.Api.Contract.Model.Credential.CredentialResponseModel, Business.Contract.Model.CredentialResponseModel>()
                .ConvertUsing((src, dest) => dest = new Business.Contract.Model.CredentialResponseModel(src.CredentialToken, src.P7));
        }

		private void CaptureEmailVerificationResponseModelMap()
		{
			// Status becomes the business ProcessState through enum mapping.
			// VerificationCodeResult and PoiAssuranceToken are copied unchanged, after the
			// converted messages, links and ProcessId, in the order the constructor takes them.
			this.CreateMap<Services.Api.Contract.Model.Poi.EmailVerification.EmailVerificationResponseModel, Business.Contract.Model.EmailVerificationResponseModel>()
				.ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.EmailVerificationResponseModel(
					context.Mapper.Map<IEnumerable<Message>>(src.Messages),
					context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId, context.Mapper.Map<ProcessState>(src.Status),
					src.VerificationCodeResult, src.PoiAssuranceToken));
		}

		private void CreateCryptoResultMap()
		{
			// Carries the P10base64 value and RequestId from the crypto result into the business
			// model's constructor.
			this.CreateMap<CreateResult, CryptoCreateResultModel>()
				.ConvertUsing((src, dest) => dest = new CryptoCreateResultModel(src.P10base64, src.RequestId));
		}

		private void DeviceRegistrationModelMap()
        {
            // Flattens the nested src.Device values into the flat API request constructor, so
            // src.Device must be non-null or the lambda throws NullReferenceException.
            // PlatformType, FormFactorType and RuntimeType are each mapped to the API enums of the
            // same name. The business links are converted into API Link objects.
            this.CreateMap<IdentityDeviceModel, IdentityDeviceRequestModel>()
                .ConvertUsing((src, dest, context) => dest = new IdentityDeviceRequestModel(src.ApplicationVersion, 
					context.Mapper.Map<Services.Api.Contract.Model.IdentityDevice.PlatformType>(src.Device.PlatformType), src.Device.Name, src.NotificationProvider, 
                    src.NotificationToken, src.IsPushNotificationEnabled, 
                    src.Device.RuntimeVersion, context.Mapper.Map<Services.Api.Contract.Model.IdentityDevice.FormFactorType>(src.Device.FormFactorType), 
					context.Mapper.Map<Services.Api.Contract.Model.IdentityDevice.RuntimeType>(src.Device.RuntimeType), src.Device.RuntimeVersion,
                    context.Mapper.Map<IEnumerable<Services.Api.Contract.Model.Link>>(src.Links)));
        }

		/// <summary>
		/// Three task response types (this one, BaseTaskResponseModel and
		/// CredentialTaskResponseModel) each convert into the same BusinessTaskResponseModel with
		/// identical argument lists. A change to that constructor has to be made in all three maps.
		/// Reason is mapped to a nullable TaskReason, so the business model can hold no reason.
		/// </summary>
		private void TaskResponseModelMap()
		{
			this.CreateMap<Services.Api.Contract.Model.Task.TaskResponseModel, Business.Contract.Model.BusinessTaskResponseModel>()
				.ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.BusinessTaskResponseModel(
					context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
					context.Mapper.Map<IEnumerable<Message>>(src.Messages),
					src.Eta, context.Mapper.Map<Business.Contract.Model.TaskStatus>(src.Status), src.Id,
                    context.Mapper.Map<TaskReason?>(src.Reason)));
		}

        private void BaseTaskResponseModelMap()
        {
            // Same conversion as for TaskResponseModel, registered separately because AutoMapper
            // matches maps by exact source type. Eta is passed through unchanged here, unlike the
            // UpdateEmailTaskResponseModel map, which turns it into a string.
            this.CreateMap<Services.Api.Contract.Model.Task.BaseTaskResponseModel, Business.Contract.Model.BusinessTaskResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.BusinessTaskResponseModel(
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    src.Eta, context.Mapper.Map<Business.Contract.Model.TaskStatus>(src.Status), src.Id,
                    context.Mapper.Map<TaskReason?>(src.Reason)));
        }

        private void CredentialTaskResponseModelMap()
        {
            // Credential tasks reuse the same business task model, so callers handle every task
            // kind through one shape.
            this.CreateMap<CredentialTaskResponseModel, Business.Contract.Model.BusinessTaskResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.BusinessTaskResponseModel(
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    src.Eta, context.Mapper.Map<Business.Contract.Model.TaskStatus>(src.Status), src.Id,
                    context.Mapper.Map<TaskReason?>(src.Reason)));
        }

        private void EventResponseModelMap()
        {
            // Copies ReferenceCode and ValidateReferenceCode into the business additional-data
            // model. The InboundEventModel conversion below uses this map for its AdditionalData.
            this.CreateMap<AdditionalData, EventAdditionalDataModel>()
                .ConvertUsing((src, dest) => dest = new EventAdditionalDataModel(src.ReferenceCode, src.ValidateReferenceCode));

            // Status, CreatedDate and EventType are read through .Value, so a response with any of
            // them null throws InvalidOperationException. FinalisedDate is passed through as it
            // is. A missing ExpiryDate becomes DateTime.MaxValue, so such an event compares later
            // than any real date, for example in an expiry check against DateTime.Now.
            this.CreateMap<EventResponseModel, InboundEventModel>()
				.ConvertUsing((src, dest, context) => dest = new InboundEventModel(src.EventId,
					src.CorrelationId, context.Mapper.Map<Business.Contract.Model.EventStatus>(src.Status.Value), src.CreatedDate.Value, 
					src.FinalisedDate, src.ExpiryDate ?? DateTime.MaxValue, context.Mapper.Map<Business.Contract.Model.EventAdditionalDataModel>(src.AdditionalData), 
					context.Mapper.Map<Business.Contract.Model.InboundEventType>(src.EventType.Value),
					context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links)));

            // the event as the model of its type
            this.CreateMap<InboundEventModel, AuthenticationRequiredEventModel>()
                .ConvertUsing((src, dest) => dest = new AuthenticationRequiredEventModel(src.EventId, src.CorrelationId, src.Status,
                    src.CreatedDate, src.FinalisedDate, src.ExpiryDate, src.AdditionalData, src.EventType, src.Links));

            // Re-types a generic inbound event as the specific event class by copying every field
            // unchanged. Nothing here checks that EventType actually matches the class requested,
            // so the caller must choose the destination from the event type.
            this.CreateMap<InboundEventModel, RenewalRequiredEvent>()
                .ConvertUsing((src, dest) => dest = new RenewalRequiredEvent(src.EventId, src.CorrelationId, src.Status,
                    src.CreatedDate, src.FinalisedDate, src.ExpiryDate, src.AdditionalData, src.EventType, src.Links));

            // Same field-for-field copy as the other event re-typing maps, producing
            // CredentialBoundEvent.
            this.CreateMap<InboundEventModel, CredentialBoundEvent>()
                .ConvertUsing((src, dest) => dest = new CredentialBoundEvent(src.EventId, src.CorrelationId, src.Status,
                    src.CreatedDate, src.FinalisedDate, src.ExpiryDate, src.AdditionalData, src.EventType, src.Links));
		}

        private void EventCreateRequestModelMap()
        {
            // EvidenceToken is ignored, so it keeps the destination's default for events created
            // from OutboundEventModel. Marking it ignored also stops configuration validation from
            // reporting it as unmapped.
            this.CreateMap<OutboundEventModel, EventCreateRequestModel>()
                .ForMember(dest => dest.CorrelationId, opt => opt.MapFrom(src => src.CorrelationId))
                .ForMember(dest => dest.EventType, opt => opt.MapFrom(src => src.EventType))
                .ForMember(dest => dest.EvidenceToken, opt => opt.Ignore());
                        
        }

        private void CreateEventModelMap()
        {
            // Targets the same request type as the OutboundEventModel map, but this source does
            // carry EvidenceToken across.
            this.CreateMap<CreateEventModel, EventCreateRequestModel>()
				.ForMember(dest => dest.CorrelationId, opt => opt.MapFrom(src => src.CorrelationId))
                .ForMember(dest => dest.EventType, opt => opt.MapFrom(src => src.EventType))
                .ForMember(dest => dest.EvidenceToken, opt => opt.MapFrom(src => src.EvidenceToken));

        }

		private void EventCreateResponseModelMap()
        {
            // Only messages and links are kept from the creation response.
            this.CreateMap<EventCreateResponseModel, EventCreateBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new EventCreateBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links)));
        }

        private void LogShippingRequestModelMap()
        {
            // Every member shares its name on both sides, so these explicit rules copy exactly
            // what the convention would. They also pin the five members by name.
            this.CreateMap<LogShippingBusinessRequestModel, LogShippingRequestModel>()
                .ForMember(dest => dest.Producer, opt => opt.MapFrom(src => src.Producer))
                .ForMember(dest => dest.EmailAddress, opt => opt.MapFrom(src => src.EmailAddress))
                .ForMember(dest => dest.Log, opt => opt.MapFrom(src => src.Log))
                .ForMember(dest => dest.LogType, opt => opt.MapFrom(src => src.LogType))
                .ForMember(dest => dest.LogDateTime, opt => opt.MapFrom(src => src.LogDateTime));
        }

        private void LogShippingResponseModelMap()
        {
            // The response's Data string becomes the business log shipping response's only
            // constructor argument.
            this.CreateMap<StringResponseModel, LogShippingBusinessResponseModel>()
                .ConvertUsing((src, dest) => dest = new LogShippingBusinessResponseModel(src.Data));
        }

        /// <summary>
        /// Besides the personal details maps, this method registers the DateModel and DateTime
        /// conversions. Any other map that meets these two types, such as the explicit DateTime
        /// mapping of DateOfBirth in the response below, relies on them.
        /// </summary>
        private void PersonalDetailsModelMap()
        {
            //from DateModel to datetime
            this.CreateMap<DateModel, DateTime>()
               .ConvertUsing((src, dest) =>
               {
                   // The DateTime constructor validates the parts, so an impossible date throws
                   // ArgumentOutOfRangeException. For example, Year 2021, Month 2, Date 30 fails,
                   // while Year 2021, Month 6, Date 15 gives 15 June 2021.
                   dest = new DateTime(src.Year, src.Month, src.Date);
                   return dest;
               });

            //from datetime to DateModel
            this.CreateMap<DateTime, DateModel>()
               .ForMember(dest => dest.Date, opt => opt.MapFrom(src => src.Day))
               .ForMember(dest => dest.Month, opt => opt.MapFrom(src => src.Month))
               .ForMember(dest => dest.Year, opt => opt.MapFrom(src => src.Year));

            // BirthDate is renamed to DateOfBirth. If the two members differ in type, the date
            // maps registered just above do the conversion.
            this.CreateMap<CapturePersonalDetailsModel, PersonalDetailsRequestModel>()
                .ForMember(dest => dest.FirstName, opt => opt.MapFrom(src => src.FirstName))
                .ForMember(dest => dest.LastName, opt => opt.MapFrom(src => src.LastName))
                .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.BirthDate));

			// DateOfBirth is explicitly converted with the DateModel-to-DateTime map, so an
			// invalid date in the response throws there. Status becomes ProcessState.
			this.CreateMap<PersonalDetailsResponseModel, PersonalDetailsBusinessResponseModel>()
				.ConvertUsing((src, dest, context) => dest = new PersonalDetailsBusinessResponseModel(src.FirstName, src.LastName,
						context.Mapper.Map<DateTime>(src.DateOfBirth),
						context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                        context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
						context.Mapper.Map<ProcessState>(src.Status)));
        }

        private void PassportDetailsModelMap()
        {
            // Gender is passed through GetGenderMapping so the API receives a single letter. Every
            // other member is copied with BirthDate renamed to DateOfBirth.
            this.CreateMap<PassportModel, PassportDocumentRequestModel>()
                .ForMember(dest => dest.GivenName, opt => opt.MapFrom(src => src.GivenName))
                .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.FamilyName))
                .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.BirthDate))
                .ForMember(dest => dest.Gender, opt => opt.MapFrom(src => GetGenderMapping(src.Gender)))
                .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided))
                .ForMember(dest => dest.PassportNumber, opt => opt.MapFrom(src => src.PassportNumber));

            // Builds the business passport result from converted messages, links, ProcessId and
            // ProcessState; the document fields are not carried back.
            this.CreateMap<PassportDocumentResponseModel, PassportDocumentBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new PassportDocumentBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                    context.Mapper.Map<ProcessState>(src.Status)));
        }

        /// <summary>
        /// Returns a null, empty or whitespace-only value unchanged, for example null stays null.
        /// Any other value is lower-cased and compared in full: "Male" gives "M" and "FEMALE" gives
        /// "F". Everything else gives "X", including an input that is already a single letter, so
        /// "m" becomes "X".
        /// </summary>
        private string GetGenderMapping(string gender)
        {
            string genderMapping;
            if (string.IsNullOrWhiteSpace(gender))
            {
                genderMapping = gender;
            }
            else
            {
                // ToLower uses the current culture, so the comparison below depends on the thread
                // culture for non-ASCII input.
                var genderInLower = gender.ToLower();
                genderMapping = (genderInLower.Equals("male")) ? "M" : (genderInLower.Equals("female")) ? "F" : "X";
            }
            return genderMapping;
        }

        /// <summary>
        /// The first party's names go to the unsuffixed members and the second party's to the
        /// members ending in 2. IndividualReference becomes PersonOnCertificate, which tells the
        /// API which of the two people is the applicant.
        /// </summary>
        private void MarriageCertificateDetailsModelMap()
        {
            this.CreateMap<MarriageCertificateDocumentModel, MarriageCertificateDocumentRequestModel>()
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.State))
                .ForMember(dest => dest.GivenNames, opt => opt.MapFrom(src => src.FirstGivenNames))
                .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.FirstFamilyName))
                .ForMember(dest => dest.GivenNames2, opt => opt.MapFrom(src => src.SecondGivenNames))
                .ForMember(dest => dest.FamilyName2, opt => opt.MapFrom(src => src.SecondFamilyName))
                .ForMember(dest => dest.MarriageDate, opt => opt.MapFrom(src => src.MarriageDate))
                .ForMember(dest => dest.PersonOnCertificate, opt => opt.MapFrom(src => src.IndividualReference))
                .ForMember(dest => dest.RegistrationNumber, opt => opt.MapFrom(src => src.RegistrationNumber))
                .ForMember(dest => dest.RegistrationDate, opt => opt.MapFrom(src => src.RegistrationDate))
                .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // Only messages, links, ProcessId and ProcessState come back from the marriage
            // certificate check.
            this.CreateMap<MarriageCertificateDocumentResponseModel, MarriageCertificateDocumentBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new MarriageCertificateDocumentBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                    context.Mapper.Map<ProcessState>(src.Status)));
        }

        private void ChangeOfNameCertificateDetailsModelMap()
        {
            // Previous names go to the members ending in 2 and current names to the unsuffixed
            // members. Swapping these rules would send the names the wrong way round.
            this.CreateMap<NameChangeCertificateDocumentModel, ChangeOfNameCertificateDocumentRequestModel>()
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.State))
                .ForMember(dest => dest.GivenNames2, opt => opt.MapFrom(src => src.PreviousGivenNames))
                .ForMember(dest => dest.FamilyName2, opt => opt.MapFrom(src => src.PreviousFamilyName))
                .ForMember(dest => dest.GivenNames, opt => opt.MapFrom(src => src.CurrentGivenNames))
                .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.CurrentFamilyName))
                .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.BirthDate))
                .ForMember(dest => dest.RegistrationNumber, opt => opt.MapFrom(src => src.RegistrationNumber))
                .ForMember(dest => dest.RegistrationDate, opt => opt.MapFrom(src => src.RegistrationDate))
                .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // Same four-part response conversion as the other document checks, into the
            // name-change business model.
            this.CreateMap<ChangeOfNameCertificateDocumentResponseModel, NameChangeCertificateDocumentBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new NameChangeCertificateDocumentBusinessResponseModel(
                                       context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                    context.Mapper.Map<ProcessState>(src.Status)));
        }

        private void DriverLicenceDetailsModelMap()
        {
            // Copies the licence fields, renaming BirthDate to DateOfBirth; the other members keep
            // their names.
            this.CreateMap<DriverLicenceModel, DriverLicenceDocumentRequestModel>()
                .ForMember(dest => dest.DocumentNumber, opt => opt.MapFrom(src => src.DocumentNumber))
                .ForMember(dest => dest.GivenNames, opt => opt.MapFrom(src => src.GivenNames))
                .ForMember(dest => dest.MiddleName, opt => opt.MapFrom(src => src.MiddleName))
                .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.FamilyName))
                .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.BirthDate))
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.State))
                .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // The response type is named with its full namespace, DriverLicenceDetails, which
            // differs from the DriverLicence namespace imported for the request model.
            this.CreateMap<Services.Api.Contract.Model.Poi.DriverLicenceDetails.DriverLicenceDocumentResponseModel, DriverLicenceDocumentBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new DriverLicenceDocumentBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                    context.Mapper.Map<ProcessState>(src.Status)));
        }

        private void MedicareDetailsModelMap()
        {
            this.CreateMap<MedicareDetailsModel, MedicareDetailsRequestModel>()
                .ForMember(dest => dest.FullName1, opt => opt.MapFrom(src => src.NameLine1))
                .ForMember(dest => dest.FullName2, opt => opt.MapFrom(src => string.IsNullOrWhiteSpace(src.NameLine2) ? null : src.NameLine2))
                .ForMember(dest => dest.FullName3, opt => opt.MapFrom(src => string.IsNullOrWhiteSpace(src.NameLine3) ? null : src.NameLine3))
                .ForMember(dest => dest.FullName4, opt => opt.MapFrom(src => string.IsNullOrWhiteSpace(src.NameLine4) ? null : src.NameLine4))
                .ForMember(dest => dest.MedicareCardNumber, opt => opt.MapFrom(src => src.CardNumber))
                .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.BirthDate))
                .ForMember(dest => dest.CardExpiry, opt => opt.MapFrom(src => FormatMedicareExpiryDate(src.CardExpiry)))
                .ForMember(dest => dest.CardType, opt => opt.MapFrom(src => GetCardTypeMapping(src.CardType)))
                .ForMember(dest => dest.IndividualReferencenumber, opt => opt.MapFrom(src => src.IndividualReferenceNumber))
                .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // The Medicare response keeps only messages, links, ProcessId and ProcessState.
            this.CreateMap<MedicareDetailsResponseModel, MedicareDetailsBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new MedicareDetailsBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                    context.Mapper.Map<ProcessState>(src.Status)));
        }

        /// <summary>
        /// Keeps only the first character, upper-cased, for example "blue" gives "B". Null, empty
        /// or whitespace-only input gives null.
        /// </summary>
        private string GetCardTypeMapping(string cardType)
        {
            return (string.IsNullOrWhiteSpace(cardType)) ? null : cardType.Substring(0, 1).ToUpper();
        }

        /// <summary>
        /// Turns day-first, slash-separated text into year-first, dash-separated text by reversing
        /// the parts. Null or blank input gives null.
        /// </summary>
        private string FormatMedicareExpiryDate(string expiryDate)
        {
            if (string.IsNullOrWhiteSpace(expiryDate))
            {
                return null;
            }
            else
            {
                // The input is expected to have two or three slash-separated parts. Text without a
                // slash has one part and falls to the three-part branch, which then indexes past
                // the array and throws IndexOutOfRangeException.
                var expiryDateValues = expiryDate.Split('/');

                // expiry date missing day: only year and month exists (e.g: 06/21)
                return (expiryDateValues.Length == 2) ? $"{expiryDateValues[1]}-{expiryDateValues[0]}" : $"{expiryDateValues[2]}-{expiryDateValues[1]}-{expiryDateValues[0]}";
            }
        }

        /// <summary>
        /// Copies the birth certificate fields into the API request under the same member names.
        /// </summary>
        private void BirthCertificateDetailsModelMap()
        {
            this.CreateMap<BirthCertificateModel, BirthCertificateDocumentRequestModel>()
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.State))
                .ForMember(dest => dest.GivenNames, opt => opt.MapFrom(src => src.GivenNames))
                .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.FamilyName))
                .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.DateOfBirth))
                .ForMember(dest => dest.RegistrationNumber, opt => opt.MapFrom(src => src.RegistrationNumber))
                .ForMember(dest => dest.RegistrationDate, opt => opt.MapFrom(src => src.RegistrationDate))
                .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // Returns the standard document-check result: messages, links, ProcessId and
            // ProcessState.
            this.CreateMap<BirthCertificateDocumentResponseModel, BirthCertificateBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new BirthCertificateBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                    context.Mapper.Map<ProcessState>(src.Status)));
        }

        private void AustralianVisaDetailsModelMap()
        {
            // Copies name, date of birth, passport number and consent into the visa request.
            this.CreateMap<AustralianVisaModel, AustralianVisaDocumentRequestModel>()
             .ForMember(dest => dest.GivenNames, opt => opt.MapFrom(src => src.GivenNames))
             .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.FamilyName))
             .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.DateOfBirth))
             .ForMember(dest => dest.PassportNumber, opt => opt.MapFrom(src => src.PassportNumber))
             .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // Returns the standard document-check result for the visa check.
            this.CreateMap<AustralianVisaDocumentResponseModel, AustralianVisaBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new AustralianVisaBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                    context.Mapper.Map<ProcessState>(src.Status)));
        }

        private void ImmiCardDetailsModelMap()
        {
            // ImmiCardNumber is mapped explicitly because the destination member is spelled
            // immiCardNumber.
            this.CreateMap<ImmiCardModel, ImmiCardDocumentRequestModel>()
            .ForMember(dest => dest.GivenNames, opt => opt.MapFrom(src => src.GivenNames))
            .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.FamilyName))
            .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.DateOfBirth))
            .ForMember(dest => dest.immiCardNumber, opt => opt.MapFrom(src => src.ImmiCardNumber))
            .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // Returns the standard document-check result for the ImmiCard check.
            this.CreateMap<ImmiCardDocumentResponseModel, ImmiCardBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new ImmiCardBusinessResponseModel(
                context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                context.Mapper.Map<ProcessState>(src.Status)));
        }

        /// <summary>
        /// Copies the citizenship certificate fields, including AcquisitionDate and StockNumber,
        /// into the request.
        /// </summary>
        private void CitizenshipCertificateModelMap()
        {
            this.CreateMap<CitizenshipCertificateModel, CitizenshipCertificateRequestModel>()
                .ForMember(dest => dest.GivenNames, opt => opt.MapFrom(src => src.GivenNames))
                .ForMember(dest => dest.FamilyName, opt => opt.MapFrom(src => src.FamilyName))
                .ForMember(dest => dest.DateOfBirth, opt => opt.MapFrom(src => src.DateOfBirth))
                .ForMember(dest => dest.AcquisitionDate, opt => opt.MapFrom(src => src.AcquisitionDate))
                .ForMember(dest => dest.StockNumber, opt => opt.MapFrom(src => src.StockNumber))
                .ForMember(dest => dest.ConsentProvided, opt => opt.MapFrom(src => src.ConsentProvided));

            // Returns the standard document-check result for the citizenship certificate.
            this.CreateMap<CitizenshipCertificateResponseModel, CitizenshipCertificateBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new CitizenshipCertificateBusinessResponseModel(
                context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
                context.Mapper.Map<ProcessState>(src.Status)));
        }

        private void LinkingProcessModelMap()
        {
            this.CreateMap<LinkingResponseModel, GetLinkingProcessBusinessResponseModel>()
			 .ConvertUsing((src, dest, context) =>
			 {
                 // The constructor is chosen by whether IdentityDetail is present. When it is
                 // present, an IdentityModel is built from its LastName, FirstName and MiddleName
                 // in that order. When it is null, the constructor without an identity is used.
                 // Status is mapped to LinkingProcessStatus rather than ProcessState.
                 var response = src.IdentityDetail == null ? new GetLinkingProcessBusinessResponseModel(src.CurrentName, src.ProposedName,
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
                    context.Mapper.Map<LinkingProcessStatus>(src.Status)) :
                    new GetLinkingProcessBusinessResponseModel(src.CurrentName, src.ProposedName, new IdentityModel(src.IdentityDetail.LastName, src.IdentityDetail.FirstName, src.IdentityDetail.MiddleName),
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
                    context.Mapper.Map<LinkingProcessStatus>(src.Status));

                return response;
             });
		}

		private void MessageMap()
		{
			// Message conversion by member-name convention. Every response map above that converts
			// a Messages collection depends on it.
			this.CreateMap<AppMessage, Message>();
		}

		#region POI Email
		/// <summary>
		/// Creates the Email model map
		/// </summary>
		private void EmailModelMap()
		{
			// Business email capture is copied by convention into the API email request.
			this.CreateMap<Business.Contract.Model.CaptureEmailModel, Services.Api.Contract.Model.Poi.Email.EmailRequestModel>();
		}

		/// <summary>
		/// Creates the Email Verification Code model map
		/// </summary>
		private void EmailVerificationModelMap()
		{
			// The verification code capture is copied by convention into the API verification
			// request.
			this.CreateMap<Business.Contract.Model.CaptureEmailVerificationModel, Services.Api.Contract.Model.Poi.EmailVerification.EmailVerificationRequestModel>();
		}

		/// <summary>
		/// Creates the register POI model map
		/// </summary>
		private void RegisterPOIModelMap()
		{
			// The start-POI model is copied by convention into the API register request.
			this.CreateMap<Business.Contract.Model.StartPoiModel, Services.Api.Contract.Model.Poi.Register.RegisterPOIRequestModel>();
		}
        #endregion

        #region Version Alert
        /// <summary>
        /// Creates the Alert model map
        /// </summary>
        private void AlertMap()
		{
			// Convention copy between two types named for alerts, one on each side.
			this.CreateMap<pribeRel.Services.Api.Contract.Model.System.Version.AppAlert, pribeRel.Business.Contract.Common.Application.Alert>();
		}

        /// <summary>
        /// Creates the Version model map; the capabilities the app does not know are left out
        /// </summary>
        private void VersionResponseModelMap()
        {
            // Null Alerts or Capabilities become empty sequences before mapping, so neither path
            // throws on a missing list. Enum.IsDefined with a string matches member names exactly
            // and case-sensitively. For example, a capability that differs from a member name only
            // in case is dropped, and so is a numeric string such as "1".
            this.CreateMap<Services.Api.Contract.Model.System.Version.VersionResponseModel, Business.Contract.Model.VersionResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.VersionResponseModel(
                    context.Mapper.Map<IEnumerable<Alert>>(src.Alerts ?? Enumerable.Empty<AppAlert>()),
                    (src.Capabilities ?? Enumerable.Empty<string>())
                        .Where(capability => Enum.IsDefined(typeof(Capability), capability))
                        .Select(capability => (Capability)Enum.Parse(typeof(Capability), capability))
                        .ToList(),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links)));
        }
		#endregion

		#region Get POI
		/// <summary>
		/// Creates the TermsAndConditions model map
		/// </summary>
		private void TermsAndConditionsMap()
		{
			// The first constructor argument is always null. The null-conditional reads mean that
			// a null response, or a null TermsAndConditions, gives a null Url and Version rather
			// than an exception.
			this.CreateMap<pribeRel.Services.Api.Contract.Model.Poi.TermsAndConditions.TermsAndConditionsResponseModel, pribeRel.Business.Contract.Model.TermsAndConditionsBusinessResponseModel>()
				.ConvertUsing((src, dest) => dest = new Business.Contract.Model.TermsAndConditionsBusinessResponseModel(null, src?.TermsAndConditions?.Url, src?.TermsAndConditions?.Version));
		}

		/// <summary>
		/// Creates the GetPoiModel model map
		/// </summary>
		private void GetPoiModelMap()
		{
			// Strength is mapped to IdentityProofingLevel and the accepted terms version is copied
			// unchanged, ahead of the standard messages, links, ProcessId and ProcessState.
			this.CreateMap<pribeRel.Services.Api.Contract.Model.Poi.GetPoi.GetPoiResponseModel, pribeRel.Business.Contract.Model.GetPoiBusinessResponseModel>()
				.ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.GetPoiBusinessResponseModel(
					src.AcceptedTermsAndConditionsVersion, context.Mapper.Map<Business.Contract.Common.Process.IdentityProofingLevel>(src.Strength),
					context.Mapper.Map<IEnumerable<Message>>(src.Messages),
					context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
					context.Mapper.Map<ProcessState>(src.Status)));
		}

		/// <summary>
		/// Creates the POI response model map (the process started, or the process after a change)
		/// </summary>
		private void PoiResponseModelMap()
		{
			// Both business and API types are named PoiResponseModel, so fully qualified names fix
			// the direction: API to business.
			this.CreateMap<Services.Api.Contract.Model.Poi.PoiResponseModel, Business.Contract.Model.PoiResponseModel>()
				.ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.PoiResponseModel(
					context.Mapper.Map<IEnumerable<Message>>(src.Messages),
					context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), src.ProcessId,
					context.Mapper.Map<ProcessState>(src.Status)));
		}
		#endregion

        #region Get Variations
        /// <summary>
        /// Creates the GetVariations model map
        /// </summary>
        private void GetVariationsMap()
        {
            // Only messages and links are carried into the variations result.
            this.CreateMap<VariationsResponseModel, VariationsBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new VariationsBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links)));
        }
        #endregion
        #region Get Variation
        /// <summary>
        /// Creates the GetVariation model map
        /// </summary>
        private void GetVariationMap()
        {
            // This constructor takes links before messages, the reverse of
            // VariationsBusinessResponseModel. The argument order must follow each constructor.
            this.CreateMap<Services.Api.Contract.Model.Identity.Variation.VariationResponseModel, Business.Contract.Model.VariationResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new Business.Contract.Model.VariationResponseModel(
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links), context.Mapper.Map<IEnumerable<Message>>(src.Messages)));
        }
        #endregion

        #region Update Email
        /// <summary>
        /// Creates the UpdateEmail model map
        /// </summary>
        private void UpdateEmailModelMap()
        {
            // The update-email capture is copied by convention into the API request.
            this.CreateMap<CaptureUpdateEmailModel, UpdateEmailRequestModel>();
            // BaseTaskResponseModel also maps to BusinessTaskResponseModel. This map turns Eta
            // into text with ToString, while that one passes it as it is. Which one runs depends
            // on the destination type the caller asks for.
            this.CreateMap<Services.Api.Contract.Model.Task.BaseTaskResponseModel, UpdateEmailTaskResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new UpdateEmailTaskResponseModel(
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    src.Eta.ToString(), context.Mapper.Map<Business.Contract.Model.TaskStatus>(src.Status), src.Id,
                    context.Mapper.Map<TaskReason?>(src.Reason)));
         
        }

        private void VerifyUpdateEmailModelMap()
        {
            // The verification code for the new email is copied by convention.
            this.CreateMap<CaptureVerifyUpdateEmailModel, VerifyUpdateEmailRequestModel>();
            // Only links and messages come back from the verify step, with links first as the
            // constructor takes them.
            this.CreateMap<VerifyUpdateEmailResponseModel, CaptureVerifyUpdateEmailResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new CaptureVerifyUpdateEmailResponseModel(
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages)));
        }

        private void CancelVerifyUpdateEmailModelMap()
        {
            // Cancelling verification returns only links and messages.
            this.CreateMap<CancelVerifyUpdateEmailApiResponseModel, CancelVerifyEmailResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new CancelVerifyEmailResponseModel(
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links),
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages)));
        }
        #endregion

        #region Facial Verification
        private void FacialVerificationProcessModelMap()
        {
            // The facial verification start request is copied by convention.
            this.CreateMap<FacialVerificationProcessBusinessRequestModel, FacialVerificationProcessApiRequestModel>();
            // Token and StreamingURL are passed through unchanged ahead of the converted messages
            // and links.
            this.CreateMap<FacialVerificationProcessApiResponseModel, FacialVerificationProcessBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new FacialVerificationProcessBusinessResponseModel(
                    src.Token, src.StreamingURL,
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links)));
        }

        private void FacialVerificationValidationModelMap()
        {
            // The facial verification validation request is copied by convention.
            this.CreateMap<FacialVerificationValidationBusinessRequestModel, FacialVerificationValidationApiRequestModel>();
            // The validation result keeps only messages and links.
            this.CreateMap<FacialVerificationValidationApiResponseModel, FacialVerificationValidationBusinessResponseModel>()
                .ConvertUsing((src, dest, context) => dest = new FacialVerificationValidationBusinessResponseModel(
                    context.Mapper.Map<IEnumerable<Message>>(src.Messages),
                    context.Mapper.Map<IEnumerable<ResourceLink>>(src.Links)));
        }
        #endregion
    }
}
