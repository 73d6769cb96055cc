/*
 * Booking lookup reply: a room number and its guests, each with ids, names, booking number, status
 * and stay dates. Guests starts as an empty list, so a reply without the "guests" key still gives
 * an empty list, not null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;



namespace Resto.Front.Api.CallaZa.Responses
{
    public class BookingInfoResponse
    {
        [JsonProperty("roomNumber")]
        public string RoomNumber { get; set; }
        [JsonProperty("guests")]
        public List<Guest> Guests { get; set; } = new List<Guest>();
    }
    public class Guest
    {
        [JsonProperty("guestId")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("surname")]
        public string Surname { get; set; }
        [JsonProperty("bookingId")]
        public string BookingId { get; set; }
        [JsonProperty("bookingNumber")]
        public string BookingNumber { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("checkInDate")]
        public DateTime CheckInDate { get; set; }
        [JsonProperty("checkOutDate")]
        public DateTime CheckOutDate { get; set; }
    }
}
