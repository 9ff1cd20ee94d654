/*
 * Immutable Medicare card details to be checked: the four name lines, card number, expiry text,
 * card type, the individual reference number, birth date and the consent flag.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class MedicareDetailsModel
    {
        public string NameLine1 { get; }

        public string NameLine2 { get; }

        public string NameLine3 { get; }

        public string NameLine4 { get; }

        public string CardNumber { get; }

        /// <summary>
        /// MM/YY, or DD/MM/YYYY for cards that carry a day.
        /// </summary>
        public string CardExpiry { get; }

        /// <summary>
        /// Stored as text, with no check against any set of card types.
        /// </summary>
        public string CardType { get; }

        public int IndividualReferenceNumber { get; }

        public DateTime BirthDate { get; }

        public bool ConsentProvided { get; }

        /// <summary>
        /// Stores every argument as given; the expiry string is not parsed, so its format is not
        /// checked here.
        /// </summary>
        public MedicareDetailsModel(string nameLine1, string nameLine2, string nameLine3, string nameLine4,
            string cardNumber, string cardExpiry, string cardType, int individualReferenceNumber, DateTime birthDate,
            bool consentProvided)
        {
            NameLine1 = nameLine1;
            NameLine2 = nameLine2;
            NameLine3 = nameLine3;
            NameLine4 = nameLine4;
            CardNumber = cardNumber;
            CardExpiry = cardExpiry;
            CardType = cardType;
            IndividualReferenceNumber = individualReferenceNumber;
            BirthDate = birthDate;
            ConsentProvided = consentProvided;
        }
    }
}
