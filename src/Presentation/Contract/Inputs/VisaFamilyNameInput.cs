/*
 * Family-name input that allows letters, spaces, apostrophes and hyphens, but not at either end;
 * "O'Neil" passes and "-Smith" fails.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class VisaFamilyNameInput : NameInput
    {
        protected override string Pattern => @"^(?![ '-])[A-Za-z '-]*(?<![ '-])$";

        public VisaFamilyNameInput
        (
            string label,
            string locatorId
        )
            : base(label, locatorId, true, 1, 49, InputMetaData.FamilyName)
        {
        }
    }
}
