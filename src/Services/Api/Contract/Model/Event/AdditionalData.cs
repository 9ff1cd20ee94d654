namespace pribeRel.Services.Api.Contract.Model.Event
{
    /// <summary>
    /// What an event carries besides its type: the reference code shown to the user and whether the user must enter it
    /// </summary>
    public class AdditionalData
    {
        public string ReferenceCode { get; set; }

        /// <summary>
        /// When the field is missing this stays false.
        /// </summary>
        public bool ValidateReferenceCode { get; set; }
    }
}
