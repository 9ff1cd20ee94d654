/*
 * Given name input for change of name certificates whose constraints depend on the state returned
 * by a provider delegate. SetupConstraints builds them from the Mandatory check. StateChanged
 * rebuilds them and refreshes Label when the chosen state changes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class ChangeOfNameCertificateGivenNameInput : NameInput
    {
        private const int MaxLength = 60;

        private readonly Func<string> _stateProvider;

        // As on birth and marriage certificates, given names are required in QLD and TAS.
        private bool Mandatory => _stateProvider() == StatesEnum.QLD.ToString() || _stateProvider() == StatesEnum.TAS.ToString();

        public ChangeOfNameCertificateGivenNameInput(string label, string locatorId, Func<string> stateProvider,
            InputMetaData inputMetaData = InputMetaData.GivenName)
            : base(label, locatorId, false, 0, MaxLength, inputMetaData)
        {
            // Must be assigned before SetupConstraints runs, because Mandatory calls the provider
            // and would otherwise invoke a null delegate.
            _stateProvider = stateProvider;
            SetupConstraints();
        }

        public void StateChanged()
        {
            SetupConstraints();
            RaisePropertyChanged(nameof(Label));
        }

        private void SetupConstraints()
        {
            var constraints = new List<IConstraint>();

            if (Mandatory)
            {
                constraints.Add(new MandatoryConstraint("This field is required"));
            }

            // For example, with the provider returning "QLD" the list holds the mandatory check
            // and a minimum length of 1; with "NSW" it holds only a minimum of 0.
            constraints.Add(new MinLengthConstraint(Mandatory ? 1 : 0, "This field is required"));
            constraints.Add(new MaxLengthConstraint(MaxLength, "This field is invalid"));
            constraints.Add(new RegexConstraint(new Regex(Pattern), "This field is invalid"));

            Constraints = constraints;
        }
    }
}
