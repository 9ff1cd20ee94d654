/*
 * AutoMapper profile that converts view models captured on steps into business request models,
 * plus two small conversions for page messages and alert types. Each view-model map uses
 * ConvertUsing with a lambda that builds the target through its constructor, so the destination
 * argument is always replaced and any existing destination object is ignored. Form fields are read
 * by casting to FormInput<string> or FormInput<bool>. A field of another runtime type throws
 * InvalidCastException when the map runs, not when it is registered.
 */
using System;
using AutoMapper;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.FacialVerification;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.AustralianVisa;
using pribeRel.Presentation.Contract.Steps.BirthCertificate;
using pribeRel.Presentation.Contract.Steps.CaptureEmail;
using pribeRel.Presentation.Contract.Steps.CaptureEmailVerification;
using pribeRel.Presentation.Contract.Steps.CitizenshipCertificate;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using pribeRel.Presentation.Contract.Steps.FacialVerificationReviewPhoto;
using pribeRel.Presentation.Contract.Steps.ImmiCard;
using pribeRel.Presentation.Contract.Steps.Medicare;
using pribeRel.Presentation.Contract.Steps.Passport;
using pribeRel.Presentation.Contract.Steps.TermsAndConditions;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;
using AustralianVisaModel = pribeRel.Business.Contract.Model.AustralianVisaModel;
using BirthCertificateModel = pribeRel.Business.Contract.Model.BirthCertificateModel;
using CitizenshipCertificateModel = pribeRel.Business.Contract.Model.CitizenshipCertificateModel;
using DrivingLicenceModel = pribeRel.Business.Contract.Model.DriverLicenceModel;
using ImmiCardModel = pribeRel.Business.Contract.Model.ImmiCardModel;
using MarriageCertificateModel = pribeRel.Business.Contract.Model.MarriageCertificateDocumentModel;
using MedicareDetailsModel = pribeRel.Business.Contract.Model.MedicareDetailsModel;
using PassportModel = pribeRel.Business.Contract.Model.PassportModel;

namespace pribeRel.Presentation.Mapper
{
    public class BusinessMapperProfile : Profile
    {
        public BusinessMapperProfile()
        {
            CaptureEmailModelMap();
            CaptureEmailVerificationModelMap();
            RegisterPOIModelMap();
            MedicareDetailsModelMapper();
            BirthCertificateDetailsModelMapper();
            AustralianVisaDetailsModelMapper();
            ImmiCardDetailsModelMapper();
            CitizenshipCertificateModelMapper();
            CaptureUpdateEmailModelMap();
            CaptureFacialVerificationModelMap();
            CaptureFacialVerificationValidationModelMap();
            PageMessageMap();
            AlertTypeMap();
        }

        private void PageMessageMap()
        {
            // Plain member-by-name mapping that uses AutoMapper's conventions rather than a custom
            // converter.
            CreateMap<Business.Contract.Common.Application.Message, Contract.PageMessage>();
        }

        private void AlertTypeMap()
        {
            CreateMap<string, Contract.Steps.AlertType>()
                .ConvertUsing((src, result) =>
                {
                    // Parsing ignores case, and any string that does not parse falls back to
                    // Information instead of failing. Enum.TryParse also accepts numeric strings
                    // and yields that numeric value even if no named member has it.
                    result = Enum.TryParse(src, true, out Contract.Steps.AlertType type) ? type : Contract.Steps.AlertType.Information;
                    return result;
                });
        }

        private void CaptureEmailModelMap()
        {
            CreateMap<CaptureEmailViewModel, CaptureEmailModel>()
                .ConvertUsing((src, result) =>
                {
                    // The address comes from the view model's GetEmailAddress method, not from a
                    // form field cast.
                    result = new CaptureEmailModel(src.GetEmailAddress());
                    return result;
                });
        }

        private void CaptureEmailVerificationModelMap()
        {
            CreateMap<CaptureEmailVerificationViewModel, CaptureEmailVerificationModel>()
                .ConvertUsing((src, result) =>
                {
                    // The email address is taken as a plain property, and the code comes from
                    // GetVerificationCode.
                    result = new CaptureEmailVerificationModel(src.EmailAddress, src.GetVerificationCode());
                    return result;
                });
        }

        private void RegisterPOIModelMap()
        {
            CreateMap<TermsAndConditionsViewModel, StartPoiModel>()
                .ConvertUsing((src, result) =>
                {
                    // Only the accepted terms Version is carried into StartPoiModel.
                    result = new StartPoiModel(src.Version);
                    return result;
                });
        }

        private void MedicareDetailsModelMapper()
        {
            CreateMap<Contract.Steps.Medicare.MedicareDocumentViewModel, Business.Contract.Model.MedicareDetailsModel>()
                .ConvertUsing((src, result) =>
                {
                    // Arguments are positional: four name lines, card number, expiry as its raw
                    // string, card type, IRN, date of birth and consent. For example, "2" maps to
                    // IRN 2. int.Parse throws FormatException for an empty or non-numeric IRN and
                    // OverflowException beyond int's range, so the IRN must already be a valid
                    // integer when mapping runs.
                    result = new MedicareDetailsModel(((FormInput<string>)src.NameLine1.NameInput).Value, ((FormInput<string>)src.NameLine2.NameInput).Value, ((FormInput<string>)src.NameLine3.NameInput).Value,
                        ((FormInput<string>)src.NameLine4.NameInput).Value, ((FormInput<string>)src.CardNumber).Value, ((FormInput<string>)src.Expiry).Value, ((FormInput<string>)src.CardType).Value, int.Parse(((FormInput<string>)src.Irn).Value), src.DateOfBirth.GetDateTime(), 
                        ((FormInput<bool>)src.ConsentProvided).Value);
                    return result;
                });
        }

        private void AustralianVisaDetailsModelMapper()
        {
            CreateMap<AustralianVisaViewModel, AustralianVisaModel>()
                .ConvertUsing((src, result) =>
                {
                    // Dates come from each date input's GetDateTime. The names, visa number and
                    // consent are raw form values.
                    result = new AustralianVisaModel(((FormInput<string>)src.GivenName).Value, ((FormInput<string>)src.FamilyName).Value,
                        src.DateOfBirth.GetDateTime(), ((FormInput<string>)src.VisaDocumentNumber).Value,
                        ((FormInput<bool>)src.ConsentProvided).Value);
                    return result;
                });
        }

        private void CitizenshipCertificateModelMapper()
        {
            CreateMap<CitizenshipCertificateDocumentViewModel, CitizenshipCertificateModel>()
                .ConvertUsing((src, result) =>
                {
                    // Order matters here: date of birth comes before acquisition date, and both
                    // are DateTime, so swapping them would still compile.
                    result = new CitizenshipCertificateModel(((FormInput<string>)src.GivenName).Value, ((FormInput<string>)src.FamilyName).Value,
                        src.DateOfBirth.GetDateTime(),
                        src.AcquisitionDate.GetDateTime(),
                        ((FormInput<string>)src.DocumentId).Value,
                        ((FormInput<bool>)src.ConsentProvided).Value);
                    return result;
                });
        }

        private void BirthCertificateDetailsModelMapper()
        {
            CreateMap<Contract.Steps.BirthCertificate.BirthCertificateDocumentViewModel, Business.Contract.Model.BirthCertificateModel>()
                .ConvertUsing((src, result) =>
                {
                    // State comes first. The two dates are date of birth and then registration
                    // date, both taken from GetDateTime.
                    result = new BirthCertificateModel(((FormInput<string>)src.State).Value, ((FormInput<string>)src.GivenName).Value, ((FormInput<string>)src.FamilyName).Value,
                        src.DateOfBirth.GetDateTime(), ((FormInput<string>)src.RegistrationNumber).Value,
                        src.RegistrationDate.GetDateTime(),
                        ((FormInput<bool>)src.ConsentProvided).Value);
                    return result;
                });
        }

        private void ImmiCardDetailsModelMapper()
        {
            CreateMap<Contract.Steps.ImmiCard.ImmiCardViewModel, Business.Contract.Model.ImmiCardModel>()
                .ConvertUsing((src, result) =>
                {
                    // Same shape as the visa map, with the ImmiCard number in place of the visa
                    // number.
                    result = new ImmiCardModel(((FormInput<string>)src.GivenName).Value, ((FormInput<string>)src.FamilyName).Value, src.DateOfBirth.GetDateTime(), ((FormInput<string>)src.ImmiCardNumber).Value,
                        ((FormInput<bool>)src.ConsentProvided).Value);
                    return result;
                });
        }

        private void CaptureUpdateEmailModelMap()
        {
            CreateMap<UpdateEmailViewModel, CaptureUpdateEmailModel>()
                .ConvertUsing((src, result) =>
                {
                    // Only NewEmail is read from the view model.
                    result = new CaptureUpdateEmailModel(((FormInput<string>)src.NewEmail).Value);
                    return result;
                });
        }

        private void CaptureFacialVerificationModelMap()
        {
            CreateMap<FacialVerificationIntroViewModel, FacialVerificationProcessBusinessRequestModel>()
                .ConvertUsing((src, result) =>
                {
                    // Only the consent checkbox value is carried over.
                    result = new FacialVerificationProcessBusinessRequestModel(((FormInput<bool>)src.ConsentCheckBox).Value);
                    return result;
                });
        }

        private void CaptureFacialVerificationValidationModelMap()
        {
            CreateMap<FacialVerificationReviewPhotoViewModel, FacialVerificationValidationBusinessRequestModel>().ConvertUsing((src
                    , result) =>
            {
                // ValidationToken is passed straight through, with no FormInput cast.
                result = new FacialVerificationValidationBusinessRequestModel(src.ValidationToken);
                return result;
            });
        }
    }
}
