/*
 * Base for request bodies; each new instance takes its hotelId from the current user setting.
 */
using Newtonsoft.Json;
using Resto.Front.Api.CallaZa.Properties;

namespace Resto.Front.Api.CallaZa.Requests
{
    public class BasePostRequest
    {
        [JsonProperty("hotelId")]
        public string HotelId { get; set; } = Settings.Default.hotelId;
    }
}
