/*
 * A name field for passport names, narrowing NameInput's accepted characters through an overridden
 * pattern.
 */
using EnsureThat;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class PassportNameInput : NameInput
    {
        /// <summary>
        /// Allows letters, spaces, apostrophes and hyphens with no leading or trailing space;
        /// periods, commas and digits fail, so "St. John" is rejected here.
        /// </summary>
        protected override string Pattern => @"^(?! )[A-Za-z '-]*(?<! )$";

        public PassportNameInput(string label,
            string locatorId,
            bool mandatory,
            int minLength,
            int maxLength,
            InputMetaData inputMetaData = InputMetaData.Name)
            : base(label, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }

        public PassportNameInput(PassportNameInput copy, string locatorId) : base(copy, locatorId)
        {
        }
    }
}
