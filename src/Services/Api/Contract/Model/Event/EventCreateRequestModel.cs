namespace pribeRel.Services.Api.Contract.Model.Event
{
    /// <summary>
    /// An event the app raises, with the token that proves it when one is needed
    /// </summary>
    public class EventCreateRequestModel : ApiRequestModel
    {
        public string CorrelationId { get; set; }

        public string EventType { get; set; }

        /// <summary>
        /// Null when no proof is needed; Json.NET defaults still send the key.
        /// </summary>
        public string EvidenceToken { get; set; }
    }
}
