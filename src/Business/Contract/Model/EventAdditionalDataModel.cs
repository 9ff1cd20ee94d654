namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// What an inbound event carries besides its type: the reference code the person is shown, and whether they must confirm it.
    /// </summary>
    public class EventAdditionalDataModel
    {
        /// <summary>
        /// Kept as given even when ValidateReferenceCode is false; nothing here ties the two
        /// together.
        /// </summary>
        public string ReferenceCode { get; }

        public bool ValidateReferenceCode { get; }

        public EventAdditionalDataModel(string referenceCode, bool validateReferenceCode)
        {
            ReferenceCode = referenceCode;
            ValidateReferenceCode = validateReferenceCode;
        }
    }
}
