namespace pribeRel.Presentation.Contract.Inputs
{
    /// <summary>
    /// Given-name input using the same pattern; "*" also lets an empty string match the pattern
    /// itself.
    /// </summary>
    public class VisaGivenNameInput : NameInput
    {
        protected override string Pattern => @"^(?![ '-])[A-Za-z '-]*(?<![ '-])$";

        public VisaGivenNameInput
        (
            string label,
            string locatorId
        )
            : base(label, locatorId, false, 0, 49, InputMetaData.GivenName)
        {
        }
    }
}
