using System;
using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Event
{
    /// <summary>
    /// An event from the device's event queue; it can't be used without its correlation id, status, creation date and type
    /// </summary>
    public class EventResponseModel : IResponseModel
    {
        /// <summary>
        /// Not checked, so a missing id reads as 0.
        /// </summary>
        public ulong EventId { get; set; }

        public string CorrelationId { get; set; }

        public EventStatus? Status { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? FinalisedDate { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public AdditionalData AdditionalData { get; set; }

        public EventType? EventType { get; set; }

        public IEnumerable<Link> Links { get; set; }

        public void Validate()
        {
            // These four are required, and a whitespace-only CorrelationId also fails. EventId,
            // the finalised and expiry dates, AdditionalData and Links may be missing.
            if (string.IsNullOrWhiteSpace(CorrelationId) || !Status.HasValue || !CreatedDate.HasValue || !EventType.HasValue)
                throw new InvalidApiResponseException(InvalidApiResponseCode.ApiReturnedEmpty);
        }
    }
}
