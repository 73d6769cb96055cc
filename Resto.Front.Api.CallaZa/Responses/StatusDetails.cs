/*
 * Per-room entry of a sync reply: room number, guest id and sync status, mapped by name.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Resto.Front.Api.CallaZa.Responses
{
    public class StatusDetails
    {
        public string RoomNumber { get; set; }
        public string GuestId { get; set; }
        public RoomSyncStatus SyncStatus { get; set; }
    }
}
