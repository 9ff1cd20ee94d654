/*
 * Immutable input for checking an Australian visa: the holder's given and family names, date of
 * birth and passport number, plus whether the person consented to the check.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class AustralianVisaModel
    {
        public string GivenNames { get; }

        public string FamilyName { get; }

        public DateTime DateOfBirth { get; }

        public string PassportNumber { get; }

        public bool ConsentProvided { get; }

        /// <summary>
        /// Stores each argument as given, with no validation.
        /// </summary>
        public AustralianVisaModel(string givenNames, string familyName, DateTime dateOfBirth, string passportNumber, bool consentProvided)
        {
            GivenNames = givenNames;
            FamilyName = familyName;
            DateOfBirth = dateOfBirth;
            PassportNumber = passportNumber;
            ConsentProvided = consentProvided;
        }
    }
}
