/*
 * Immutable passport details to be checked: given name, family name, passport number, gender as
 * text, birth date and the consent flag, each stored exactly as passed to the constructor.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class PassportModel
    {
        public string GivenName { get; }

        public string FamilyName { get; }

        public string PassportNumber { get; }

        public string Gender { get; }

        public DateTime BirthDate { get; }

        public bool ConsentProvided { get; }

        public PassportModel(string givenName, string familyName, string passportNumber, string gender, DateTime birthDate, bool consentProvided)
        {
            GivenName = givenName;
            FamilyName = familyName;
            PassportNumber = passportNumber;
            Gender = gender;
            BirthDate = birthDate;
            ConsentProvided = consentProvided;
        }
    }
}
