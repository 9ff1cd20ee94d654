/*
 * Immutable details of a name change certificate to be checked: issuing state, current and
 * previous names, birth date, registration number, an optional registration date and consent.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class NameChangeCertificateDocumentModel
    {
        public string State { get; }

        public string CurrentGivenNames { get; }

        public string CurrentFamilyName { get; }

        public string PreviousGivenNames { get; }

        public string PreviousFamilyName { get; }

        public DateTime BirthDate { get; }

        public string RegistrationNumber { get; }

        /// <summary>
        /// Nullable; it comes from the constructor's last, optional parameter, so callers that omit
        /// it get null.
        /// </summary>
        public DateTime? RegistrationDate { get; }

        public bool ConsentProvided { get; }

        /// <summary>
        /// registrationDate comes after consentProvided because C# requires an optional parameter
        /// to follow the required ones.
        /// </summary>
        public NameChangeCertificateDocumentModel(string state, string currentGivenNames, string currentFamilyName,
            string previousGivenNames, string previousFamilyName, DateTime birthDate, string registrationNumber,
            bool consentProvided, DateTime? registrationDate = null)
        {
            State = state;
            CurrentGivenNames = currentGivenNames;
            CurrentFamilyName = currentFamilyName;
            PreviousGivenNames = previousGivenNames;
            PreviousFamilyName = previousFamilyName;
            BirthDate = birthDate;
            RegistrationNumber = registrationNumber;
            ConsentProvided = consentProvided;
            RegistrationDate = registrationDate;
        }
    }
}
