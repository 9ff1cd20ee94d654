/*
 * Immutable details of a citizenship certificate to be checked: given and family names, date of
 * birth, acquisition date, stock number and the consent flag.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class CitizenshipCertificateModel
    {
        public string GivenNames { get; }

        public string FamilyName { get; }

        public DateTime DateOfBirth { get; }

        /// <summary>
        /// Unlike the registration date on a birth certificate, AcquisitionDate is not nullable, so
        /// a value must always be supplied.
        /// </summary>
        public DateTime AcquisitionDate { get; }

        public string StockNumber { get; }

        public bool ConsentProvided { get; }

        public CitizenshipCertificateModel(string givenNames, string familyName, DateTime dateOfBirth,
            DateTime acquisitionDate, string stockNumber, bool consentProvided)
        {
            GivenNames = givenNames;
            FamilyName = familyName;
            DateOfBirth = dateOfBirth;
            AcquisitionDate = acquisitionDate;
            StockNumber = stockNumber;
            ConsentProvided = consentProvided;
        }
    }
}
