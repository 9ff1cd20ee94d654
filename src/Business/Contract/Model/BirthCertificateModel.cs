/*
 * Immutable details of a birth certificate to be checked: issuing state, names, date of birth,
 * registration number, an optional registration date and the person's consent flag.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class BirthCertificateModel
    {
        public string State { get; }

        public string GivenNames { get; }

        public string FamilyName { get; }

        public DateTime DateOfBirth { get; }

        public string RegistrationNumber { get; }

        /// <summary>
        /// Nullable, so a certificate may be submitted without a registration date; the constructor
        /// stores whatever it is given.
        /// </summary>
        public DateTime? RegistrationDate { get; }

        public bool ConsentProvided { get; }

        public BirthCertificateModel(string state, string givenName, string familyName, DateTime dateOfBirth,
            string registrationNumber, DateTime? registrationDate, bool consentProvided)
        {
            State = state;
            // The singular parameter givenName fills the plural GivenNames property.
            GivenNames = givenName;
            FamilyName = familyName;
            DateOfBirth = dateOfBirth;
            RegistrationNumber = registrationNumber;
            RegistrationDate = registrationDate;
            ConsentProvided = consentProvided;
        }
    }
}
