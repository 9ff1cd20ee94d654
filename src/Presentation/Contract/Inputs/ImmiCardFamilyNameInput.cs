/*
 * Family name field that replaces the base pattern: letters, spaces, apostrophes and hyphens only,
 * with none of the last three first or last. So "O'Neil" passes and "Ann-" fails.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class ImmiCardFamilyNameInput : NameInput
    {
        protected override string Pattern => @"^(?![ '-])[A-Za-z '-]*(?<![ '-])$";

        public ImmiCardFamilyNameInput(string label, string locatorId, bool mandatory, int minimumLength, int maximumLength,
            InputMetaData metaData = InputMetaData.FamilyName)
            : base(label, locatorId, mandatory, minimumLength, maximumLength, metaData)
        {
        }
    }
}
