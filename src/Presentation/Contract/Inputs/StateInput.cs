/*
 * A required choice of state across all eight codes, with driver-licence state metadata by
 * default.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class StateInput : MultipleChoiceInput<string>
    {
        /// <summary>
        /// These are the same eight StatesEnum strings as in MarriageCertificateStateInput; a value
        /// must match one exactly, so "vic" fails.
        /// </summary>
        private static readonly List<string> options = new List<string>
        {
            StatesEnum.ACT.ToString(),
            StatesEnum.NSW.ToString(),
            StatesEnum.NT.ToString(),
            StatesEnum.QLD.ToString(),
            StatesEnum.SA.ToString(),
            StatesEnum.TAS.ToString(),
            StatesEnum.VIC.ToString(),
            StatesEnum.WA.ToString()
        };

        /// <summary>
        /// Relies on MultipleChoiceInput's copy constructor, which shares the source's options and
        /// constraints.
        /// </summary>
        public StateInput(StateInput copy, string locatorId) : base(copy, locatorId)
        {

        }

        /// <summary>
        /// Two constructors differ only in whether a placeholder is given; both make the field
        /// mandatory.
        /// </summary>
        public StateInput(string label, string locatorId, InputMetaData metadata = InputMetaData.DriverLicenceState)
            : base(label, locatorId, options, true, metadata)
        {
        }

        public StateInput(string label, string placeholder, string locatorId, InputMetaData metadata = InputMetaData.DriverLicenceState)
            : base(label, placeholder, locatorId, options, true, metadata)
        {
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
