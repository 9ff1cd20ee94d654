/*
 * A registration date that is checked only when the state string returned by the delegate is "TAS"
 * or "QLD". In those states it is required, must match the RegistrationDate format, and must fall
 * between a caller-supplied minimum and the current server time. The bounds are passed as
 * delegates, so they are evaluated later rather than fixed at construction. GetDateTime and
 * GetOptionalDateTime convert the stored text back into a DateTime.
 */
using System;
using System.Globalization;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Services.Date;
using EnsureThat;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class RegistrationDateInput : FormInput<string>
    {
        public RegistrationDateInput(string label, string locatorId, Func<string> stateProvider, 
            Func<DateTime> minDateProvider,
            InputMetaData metadata = InputMetaData.RegistrationDate, string minDateErrorMessage = "This field is invalid")
            : base(label, locatorId, metadata)
        {
            DirectionalText = "There may be two dates on your certificate. Check the correct one.";

            // The predicate calls stateProvider each time it runs, so a state change needs no
            // rebuild of the constraints. In every other state, no rule in this group is applied,
            // and an empty value is accepted.
            var registrationDateRequiredIfTasOrQld = new ConditionalConstraintGroup(
                value => (stateProvider() == "TAS" || stateProvider() == "QLD"),
                new MandatoryConstraint("This field is required"),
                new DateFormatConstraint(DateFormat.RegistrationDate, "This field is invalid"),
                new DateRangeConstraint(
                    DateFormat.RegistrationDate,
                    minDateProvider, () => ServerDateTime.Now, minDateErrorMessage, "This field is invalid")
            );

            Constraints = new IConstraint[]
            {
                registrationDateRequiredIfTasOrQld
            };
        }

        /// <summary>
        /// Identical in its rules to the other constructor; it only adds a placeholder.
        /// </summary>
        public RegistrationDateInput(string label, string placeHolder, string locatorId, Func<string> stateProvider,
            Func<DateTime> minDateProvider,
            InputMetaData metadata = InputMetaData.RegistrationDate, string minDateErrorMessage = "This field is invalid")
            : base(label, placeHolder, locatorId, metadata)
        {
            DirectionalText = "There may be two dates on your certificate. Check the correct one.";

            var registrationDateRequiredIfTasOrQld = new ConditionalConstraintGroup(
                value => (stateProvider() == "TAS" || stateProvider() == "QLD"),
                new MandatoryConstraint("This field is required"),
                new DateFormatConstraint(DateFormat.RegistrationDate, "This field is invalid"),
                new DateRangeConstraint(
                    DateFormat.RegistrationDate,
                    minDateProvider, () => ServerDateTime.Now, minDateErrorMessage, "This field is invalid")
                );

            Constraints = new IConstraint[]
            {
                registrationDateRequiredIfTasOrQld
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        public void SetValue(DateTime value)
        {
            // Writes the date in the format that the format and range rules expect, so GetDateTime
            // can read it back.
            Value = value.ToString(DateFormat.RegistrationDate.GetFormat());
        }

        public DateTime GetDateTime()
        {
            // EnsureThat throws on a null or empty Value, so call this only when a date is known
            // to be present.
            Ensure.String.IsNotNullOrEmpty(Value, nameof(Value));
            // If the text does not parse, val stays DateTime.MinValue and is returned without an
            // error.
            DateTime.TryParseExact(Value, DateFormat.RegistrationDate.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime val);
            return val;
        }

        public DateTime? GetOptionalDateTime()
        {
            // An empty or null value gives null rather than a default date, which suits states
            // where the field is optional.
            if (string.IsNullOrEmpty(Value))
            {
                return null;
            }
            DateTime.TryParseExact(Value, DateFormat.RegistrationDate.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime val);
            return val;
        }

        public void StateChanged()
        {
            // Raises a change notification for Label so that bound views re-read it after the
            // state changes; the constraints already read the state on each check.
            RaisePropertyChanged(nameof(Label));
        }
    }
}
