/*
 * Immutable details of a marriage certificate to be checked: issuing state, the names of both
 * people in the order the certificate lists them, which of them is proving identity, registration
 * number and date, marriage date and consent.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class MarriageCertificateDocumentModel
    {
        public string State { get; }

        public string FirstGivenNames { get; }

        public string FirstFamilyName { get; }

        public string SecondGivenNames { get; }

        public string SecondFamilyName { get; }

        /// <summary>
        /// Which person on the certificate is the one proving identity: 1 for the first listed, 2 for the second.
        /// </summary>
        public int IndividualReference { get; }

        public string RegistrationNumber { get; }

        /// <summary>
        /// Both dates here are non-nullable, unlike the optional registration date on birth and
        /// name change certificates, so each must be supplied.
        /// </summary>
        public DateTime RegistrationDate { get; }

        public DateTime MarriageDate { get; }

        public bool ConsentProvided { get; }

        public MarriageCertificateDocumentModel(string state, string firstGivenNames, string firstFamilyName,
            string secondGivenNames, string secondFamilyName, int individualReference, string registrationNumber,
            DateTime registrationDate, DateTime marriageDate, bool consentProvided)
        {
            State = state;
            FirstGivenNames = firstGivenNames;
            FirstFamilyName = firstFamilyName;
            SecondGivenNames = secondGivenNames;
            SecondFamilyName = secondFamilyName;
            // Stored without range checking, so a value other than 1 or 2 passes through
            // unchanged.
            IndividualReference = individualReference;
            RegistrationNumber = registrationNumber;
            RegistrationDate = registrationDate;
            MarriageDate = marriageDate;
            ConsentProvided = consentProvided;
        }
    }
}
