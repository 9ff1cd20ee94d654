/*
 * The base class for Medicare card name lines; it tightens NameInput's pattern and otherwise
 * reuses its constraints.
 */
using EnsureThat;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardNameInput : NameInput
    {
        /// <summary>
        /// NameInput's constructor reads this virtual property, so this override is the pattern in
        /// use. It allows letters, digits, spaces, apostrophes and hyphens, with no leading or
        /// trailing space.
        /// </summary>
        protected override string Pattern => @"^(?! )[A-Za-z0-9 '-]*(?<! )$";

        public MedicareCardNameInput(MedicareCardNameInput copy, string locatorId) : base(copy, locatorId)
        {
        }

        /// <summary>
        /// Protected so that only the per-line subclasses choose the mandatory flag and the length
        /// limits.
        /// </summary>
        protected MedicareCardNameInput(string label, string placeholder, string locatorId, bool mandatory, int minLength, int maxLength, InputMetaData inputMetaData)
        : base(label, placeholder, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
