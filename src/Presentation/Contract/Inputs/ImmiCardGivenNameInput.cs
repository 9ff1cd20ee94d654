/*
 * Given name field using the same pattern as the family name field. An empty string matches it,
 * because the character class may repeat zero times.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class ImmiCardGivenNameInput : NameInput
    {
        protected override string Pattern => @"^(?![ '-])[A-Za-z '-]*(?<![ '-])$";

        public ImmiCardGivenNameInput(string label, string locatorId, bool mandatory, int minimumLength, int maximumLength,
            InputMetaData metaData = InputMetaData.GivenName)
            : base(label, locatorId, mandatory, minimumLength, maximumLength, metaData)
        {
        }
    }
}
