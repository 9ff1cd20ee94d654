/*
 * Registration date field kept as text in DateFormat.RegistrationDate form. Its only constraint is
 * a group whose guard is true only for "QLD". The state is read through the provider when the
 * guard runs, not fixed at construction. GetDateTime converts the text back into a DateTime.
 */
using System;
using System.Globalization;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Services.Date;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MarriageCertificateRegistrationDateInput : FormInput<string>
    {
        public MarriageCertificateRegistrationDateInput(string label, string placeholder, string locatorId, Func<string> stateProvider,
            Func<DateTime> minDateProvider, InputMetaData metadata = InputMetaData.RegistrationDate, string minDateErrorMessage = "This field is invalid")
            : base(label, placeholder, locatorId, metadata)
        {
            // The registration date is only asked for (and shown) for Queensland certificates.
            var registrationDateRequiredIfQld = new ConditionalConstraintGroup(
                value => stateProvider() == StatesEnum.QLD.ToString(),
                new MandatoryConstraint("This field is required"),
                new DateFormatConstraint(DateFormat.RegistrationDate, "This field is invalid"),
                new DateRangeConstraint(
                    DateFormat.RegistrationDate,
                    minDateProvider, () => ServerDateTime.Now, minDateErrorMessage, "This field is invalid")
            );

            Constraints = new IConstraint[]
            {
                registrationDateRequiredIfQld
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        public DateTime GetDateTime()
        {
            // When parsing fails, val keeps its default, DateTime.MinValue, and that is what is
            // returned.
            DateTime.TryParseExact(Value, DateFormat.RegistrationDate.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime val);
            return val;
        }

        /// <summary>
        /// Only raises PropertyChanged for Label, so bound views re-read it. The constraints need
        /// no rebuild because the guard reads the state itself.
        /// </summary>
        public void StateChanged()
        {
            RaisePropertyChanged(nameof(Label));
        }
    }
}
