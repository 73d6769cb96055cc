/*
 * Guest status reply. Status is read as the enum member's name. The last four properties have no
 * JsonProperty and map by their C# names. GuestNames defaults to an empty array, and CheckOutDate
 * may be null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Resto.Front.Api.CallaZa.Responses
{
    public class GuestStatusResponse
    {
        [JsonProperty("roomNumber")]
        public string RoomNumber { get; set; }
        [JsonProperty("status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public global::BookingStatus Status { get; set; }
        [JsonProperty("bookingId")]
        public string BookingId { get; set; }

        public string[] GuestNames { get; set; } = new string[0];
        public DateTime CheckInDate { get; set; }
        public DateTime? CheckOutDate { get; set; }
        public string Message { get; set; }
    }
}
