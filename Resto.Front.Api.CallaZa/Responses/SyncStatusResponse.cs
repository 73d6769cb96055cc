/*
 * Sync reply: status text, message, count of synced rooms and per-room details, mapped by name.
 */
namespace Resto.Front.Api.CallaZa.Responses
{
    public class SyncStatusResponse
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public int SyncedRoomsCount { get; set; }
        public StatusDetails[] Details { get; set; }
    }
}
