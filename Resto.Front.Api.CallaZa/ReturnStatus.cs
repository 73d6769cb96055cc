/*
 * Outcome of an order return, read from JSON "ok" or "error". PMSClient.OrderReturn treats Error
 * as a failure.
 */
namespace Resto.Front.Api.CallaZa
{
    using System.Runtime.Serialization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [JsonConverter(typeof(StringEnumConverter))]
    public enum ReturnStatus
    {
        
        [EnumMember(Value = "ok")]
        Ok,
        
        [EnumMember(Value = "error")]
        Error,
    }
}
