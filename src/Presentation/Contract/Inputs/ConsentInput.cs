/*
 * Consent checkbox: a BooleanInput whose single constraint requires the value true, so an unticked
 * box reports "This field is required".
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class ConsentInput : BooleanInput
    {
        /// <summary>
        /// This constructor sets no constraints itself and relies on the base copy.
        /// </summary>
        public ConsentInput(ConsentInput copy, string locatorId) : base(copy, locatorId)
        {
        }

        public ConsentInput(string label, string locatorId, bool value, InputMetaData metadata = InputMetaData.Consent)
            : base(label, locatorId, value, metadata)
        {
            Constraints = new List<IConstraint>
            {
                new BooleanValueConstraint(true, "This field is required")
            };
        }
    }
}
