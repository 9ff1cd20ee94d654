/*
 * Submits identity documents one kind at a time. Each method takes that document's own model and
 * asynchronously returns a BusinessResult wrapping a response model named for the same document.
 * All eight methods share this shape. Adding a document kind therefore means adding a request and
 * response model pair and a method here, then implementing that method in every class that
 * implements this interface.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IDocumentComponent
    {
        Task<BusinessResult<PersonalDetailsBusinessResponseModel>> CreatePersonalDetailsAsync(CapturePersonalDetailsModel personalDetailsModel);
        Task<BusinessResult<MedicareDetailsBusinessResponseModel>> CreateMedicareDetailsAsync(MedicareDetailsModel medicareDetailsModel);
        Task<BusinessResult<DriverLicenceDocumentBusinessResponseModel>> CreateDriverLicenceDetailsAsync(DriverLicenceModel driversLicenceModel);
        Task<BusinessResult<PassportDocumentBusinessResponseModel>> CreatePassportDetailsAsync(PassportModel passportModel);
        Task<BusinessResult<BirthCertificateBusinessResponseModel>> CreateBirthCertificateDetailsAsync(BirthCertificateModel birthCertificateModel);
        Task<BusinessResult<AustralianVisaBusinessResponseModel>> CreateAustralianVisaDetailsAsync(AustralianVisaModel australianVisaModel);
        Task<BusinessResult<ImmiCardBusinessResponseModel>> CreateImmiCardDetailsAsync(ImmiCardModel immiCardModel);
        Task<BusinessResult<CitizenshipCertificateBusinessResponseModel>> CreateCitizenshipCertificateAsync(CitizenshipCertificateModel model);
    }
}
