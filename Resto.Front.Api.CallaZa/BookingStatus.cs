/*
 * Booking states, read and written in JSON as the EnumMember strings, so CheckedIn becomes
 * "checked_in" and NEW becomes "new".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum BookingStatus
{
    
    [EnumMember(Value = "checked_in")]
    CheckedIn,
    
    [EnumMember(Value = "checked_out")]
    CheckedOut,

    [EnumMember(Value = "new")]
    NEW,
    
    [EnumMember(Value = "canceled")]
    Canceled
}
