/*
 * Base for form screens that validates, resets and looks up a fixed set of inputs. IsValid visits
 * every input in order and passes along the result so far. ResetForm clears each input's value.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract
{
    public abstract class FormViewModel : ApplicationViewModelBase
    {
        public LabelControl MandatoryIndicator { get; }
        public IEnumerable<IInput> Inputs { get; protected set; }
        public string LocatorPrefix { get; set; }

        protected FormViewModel(INavigationMediator navigationMediator) : this(navigationMediator, Enumerable.Empty<IInput>())
        {
            EnsureThat.EnsureArg.IsNotNull(navigationMediator);
        }

        protected FormViewModel(INavigationMediator navigationMediator, IEnumerable<IInput> inputs)
            : base(navigationMediator)
        {
            // StepName is read here, through CreateLocatorIdentifier, while the base class is
            // being constructed. A derived StepName must therefore not depend on fields set in the
            // derived constructor.
            MandatoryIndicator = new LabelControl("* Required", CreateLocatorIdentifier("mandatoryindicator"));
            EnsureThat.Ensure.Any.IsNotNull(inputs, nameof(inputs));
            EnsureThat.EnsureArg.IsNotNull(navigationMediator);

            Inputs = inputs;
        }

        public override bool IsValid()
        {
            var isValid = true;
            foreach (var input in Inputs)
            {
                // The input's call comes before the &&, so every input is checked even after a
                // failure. With three inputs where the second fails, they receive true, true and
                // false, and the result is false.
                isValid = input.IsValid(isValid) && isValid;
            }
            return isValid;
        }

        public override void Reset()
        {
        }

        protected T GetInput<T>(InputMetaData metaData)
        {
            // First throws InvalidOperationException when no input's metadata matches, and the
            // cast throws when T is not the input's type.
            return (T)Inputs.First(input => input.MetaData == metaData);
        }

        public virtual void ResetForm()
        {
            foreach (var input in Inputs)
            {
                input.ResetValue();
            }
        }

        /// <summary>
        /// Called when a form submission attempt has failed - ie validation error
        /// </summary>
        public virtual void OnFailedSubmissionAttempt()
        {
        }
    }
}
