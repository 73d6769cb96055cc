/*
 * Body listing rooms for a sync; with no JsonProperty attributes, Json.NET uses the C# property
 * names.
 */
using Newtonsoft.Json;
using System;

namespace Resto.Front.Api.CallaZa.Requests
{
    public class Room
    {
        public Guid RoomId { get; set; }
        public string RoomNumber { get; set; }
    }

    public class SyncStatusRequest : BasePostRequest
    {
        public Room[] Rooms { get; set; }
        public DateTime SyncDate { get; set; }
    }
}
