/*
 * Immutable details of an ImmiCard to be checked: given and family names, date of birth, card
 * number and whether the person consented to the check, stored as given.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class ImmiCardModel
    {
        public string GivenNames { get; }

        public string FamilyName { get; }

        public DateTime DateOfBirth { get; }

        public string ImmiCardNumber { get; }

        public bool ConsentProvided { get; }

        public ImmiCardModel(string givenNames, string familyName, DateTime dateOfBirth, string immiCardNumber, bool consentProvided)
        {
            GivenNames = givenNames;
            FamilyName = familyName;
            DateOfBirth = dateOfBirth;
            ImmiCardNumber = immiCardNumber;
            ConsentProvided = consentProvided;
        }
    }
}
