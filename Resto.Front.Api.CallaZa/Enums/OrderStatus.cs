/*
 * Order payment states, read and written in JSON as the EnumMember strings, for example
 * RoomSurcharge as "room_surcharge" and NotPaid as "not_paid".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Resto.Front.Api.CallaZa.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum OrderStatus
    {
        /// <summary>
        /// Не оплачен
        /// </summary>
        [EnumMember(Value = "not_paid")]
        NotPaid,
        [EnumMember(Value = "credit")]
        Credit,
        [EnumMember(Value = "account")]
        Account,
        [EnumMember(Value = "room_surcharge")]
        RoomSurcharge,

    }
}
