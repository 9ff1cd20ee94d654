/*
 * Holds an input's validation outcome, error message and first-responder flag as a bindable
 * MvvmLight view model. All three setters go through Update, which assigns every field before
 * raising any change event, so a handler never sees a half-updated mix of values.
 */
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Inputs
{
    public enum ValidationState
    {
        Invalid,
        NotValidated,
        Valid,
    }

    public class InputValidationState : ViewModelBase
    {
        /// <summary>
        /// Initialised explicitly because Invalid is the enum's zero value and would otherwise be
        /// the starting state.
        /// </summary>
        public ValidationState ValidationState { get; private set; } = ValidationState.NotValidated;

        public string ErrorMessage { get; private set; } = string.Empty;

        public bool FirstResponder { get; private set; }

        public void SetValid()
        {
            Update(ValidationState.Valid, string.Empty, false);
        }

        /// <summary>
        /// Only an invalid state can carry the first-responder flag; SetValid and Clear always
        /// reset it to false.
        /// </summary>
        public void SetInvalid(string errorMessage, bool firstResponder)
        {
            Update(ValidationState.Invalid, errorMessage, firstResponder);
        }

        public void Clear()
        {
            Update(ValidationState.NotValidated, string.Empty, false);
        }

        // Raised on every update so that a repeated failure moves the focus to the first responder again.
        private void Update(ValidationState validationState, string errorMessage, bool firstResponder)
        {
            ErrorMessage = errorMessage;
            FirstResponder = firstResponder;
            ValidationState = validationState;
            RaisePropertyChanged(nameof(ErrorMessage));
            RaisePropertyChanged(nameof(FirstResponder));
            RaisePropertyChanged(nameof(ValidationState));
        }
    }
}
