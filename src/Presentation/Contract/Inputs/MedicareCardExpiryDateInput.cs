/*
 * A required Medicare card expiry date whose accepted format depends on the card type that the
 * supplied delegate returns. Each constructor builds three groups, one each for "Yellow", "Blue"
 * and "Green". Each group pairs that card type's date format with a range running from today to 20
 * years ahead. The predicates call the delegate every time they are evaluated, so a change of card
 * type needs no rebuild. The dates in the range, however, are fixed when the constructor runs.
 */
using pribeRel.Presentation.Contract.Constraints;
using System;
using pribeRel.Services.Date;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardExpiryDateInput : FormInput<string>
    {
        /// <summary>
        /// The upper bound of the range is today plus this many years; for example, built on 3
        /// March 2024, the range ends on 3 March 2044.
        /// </summary>
        public const int CardExpiryYears = 20;
        private DateFormat _dateFormat;

        /// <summary>
        /// The setter goes through Set, so a change raises property-changed notification for
        /// DateFormat.
        /// </summary>
        public DateFormat DateFormat
        {
            get { return _dateFormat; }
            set { Set(() => DateFormat, ref _dateFormat, value); }
        }

        /// <summary>
        /// Copies DateFormat from the source but builds new constraints against the new card type
        /// provider, so the copy follows its own card type.
        /// </summary>
        public MedicareCardExpiryDateInput(MedicareCardExpiryDateInput copy, Func<string> cardTypeProvider, string locatorId) : base (copy, locatorId)
        {
            DateFormat = copy.DateFormat;

            // The predicate ignores the value it is given and compares the card type exactly and
            // case-sensitively; "yellow" would match no group, which leaves only the mandatory
            // rule.
            Func<object, bool> yellowCardType = value => cardTypeProvider() == "Yellow";
            var yellowCardDate = new ConditionalConstraintGroup(yellowCardType,
                new DateFormatConstraint(DateFormat.YellowMedicareCardExpiry, "This field is invalid"),
                new DateRangeConstraint(
                DateFormat.YellowMedicareCardExpiry,
                ServerDateTime.Now.Date,
                ServerDateTime.Now.Date.AddYears(CardExpiryYears), "This field is invalid", "This field is invalid"));


            Func<object, bool> blueCardType = value => cardTypeProvider() == "Blue";
            var blueCardDate = new ConditionalConstraintGroup(blueCardType,
                new DateFormatConstraint(DateFormat.BlueMedicareCardExpiry, "This field is invalid"),
                new DateRangeConstraint(
                DateFormat.BlueMedicareCardExpiry,
                ServerDateTime.Now.Date,
                ServerDateTime.Now.Date.AddYears(CardExpiryYears), "This field is invalid", "This field is invalid"));

            Func<object, bool> greenCardType = value => cardTypeProvider() == "Green";
            var greenCardDate = new ConditionalConstraintGroup(greenCardType,
                new DateFormatConstraint(DateFormat.GreenMedicareCardExpiry, "This field is invalid"),
                new DateRangeConstraint(
                DateFormat.GreenMedicareCardExpiry,
                ServerDateTime.Now.Date,
                ServerDateTime.Now.Date.AddYears(CardExpiryYears), "This field is invalid", "This field is invalid"));

            // The mandatory rule comes first, then one group per card type; at most one group's
            // predicate can be true at a time, because the three strings differ.
            Constraints = new IConstraint[]
            {
                new MandatoryConstraint("This field is required"),
                yellowCardDate,
                blueCardDate,
                greenCardDate
            };
        }

        /// <summary>
        /// Sets the same constraints as the copy constructor, but starts from a label and
        /// placeholder.
        /// </summary>
        public MedicareCardExpiryDateInput(
            string label, 
            string placeholder,
            string locatorId,
            Func<string> cardTypeProvider,
            InputMetaData metadata = InputMetaData.MedicareCardExpiryDate) : base(label, placeholder, locatorId, metadata)
        {

            // The predicates are identical to those in the copy constructor, so both ways of
            // building the field validate alike.
            Func<object, bool> yellowCardType = value => cardTypeProvider() == "Yellow";
            var yellowCardDate = new ConditionalConstraintGroup(yellowCardType,
                new DateFormatConstraint(DateFormat.YellowMedicareCardExpiry, "This field is invalid"),
                new DateRangeConstraint(
                DateFormat.YellowMedicareCardExpiry,
                ServerDateTime.Now.Date,
                ServerDateTime.Now.Date.AddYears(CardExpiryYears), "This field is invalid", "This field is invalid"));


            Func<object, bool> blueCardType = value => cardTypeProvider() == "Blue";
            var blueCardDate = new ConditionalConstraintGroup(blueCardType,
                new DateFormatConstraint(DateFormat.BlueMedicareCardExpiry, "This field is invalid"),
                new DateRangeConstraint(
                DateFormat.BlueMedicareCardExpiry,
                ServerDateTime.Now.Date,
                ServerDateTime.Now.Date.AddYears(CardExpiryYears), "This field is invalid", "This field is invalid"));

            Func<object, bool> greenCardType = value => cardTypeProvider() == "Green";
            var greenCardDate = new ConditionalConstraintGroup(greenCardType,
                new DateFormatConstraint(DateFormat.GreenMedicareCardExpiry, "This field is invalid"),
                new DateRangeConstraint(
                DateFormat.GreenMedicareCardExpiry,
                ServerDateTime.Now.Date,
                ServerDateTime.Now.Date.AddYears(CardExpiryYears), "This field is invalid", "This field is invalid"));

            Constraints = new IConstraint[]
            {
                new MandatoryConstraint("This field is required"),
                yellowCardDate,
                blueCardDate,
                greenCardDate
            };
        }


        /// <summary>
        /// Stores the text unchanged; format and range are checked by the card type groups.
        /// </summary>
        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
