/*
 * JSON bodies for a return request and its reply, with camel-case names set by attribute. The
 * request also carries the hotel id from its base class.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Resto.Front.Api.CallaZa.Requests;
using System;

namespace Resto.Front.Api.CallaZa
{
    public class OrderReturnRequest : BasePostRequest
    {
        [JsonProperty("orderNumber")]
        public Guid OrderNumber { get; set; }
        [JsonProperty("bookingId")]
        public string BookingId { get; set; }
        [JsonProperty("returnDate")]
        public DateTime ReturnDate { get; set; }
        [JsonProperty("returnSum")]
        public decimal ReturnSum { get; set; }
        [JsonProperty("currency")]
        public string Currency { get; set; }
        [JsonProperty("reason")]
        public string Reason { get; set; }
    }

    public class OrderReturnResponse
    {
        /// <summary>
        /// The reply's status is read and written as the enum member's name, not its number.
        /// </summary>
        [JsonProperty("status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ReturnStatus Status { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("orderNumber")]
        public Guid OrderNumber { get; set; }
        [JsonProperty("returnedAt")]
        public DateTime ReturnedAt { get; set; }

    }
}
