/*
 * Tests PMSClient and CallaZa.GetBookingInfo against the PMS replacement that PmsTest starts. The
 * tests cover a transport failure on an unused port, booking lookups by room, the distinct
 * messages for an unknown room and for other lookup errors, and how many times a failing status
 * call is sent.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using Resto.Front.Api.CallaZa.Clients;
using Resto.Front.Api.CallaZa.Properties;
using Xunit;

namespace Resto.Front.Api.CallaZa.Tests
{
    public class PMSClientTests : PmsTest
    {
        [Fact]
        public void SendStatus_with_nothing_listening_throws_HttpRequestException()
        {
            // FreePort returns a port it has just released, so nothing listens there and the
            // request fails at the socket.
            var client = new PMSClient("http://127.0.0.1", FreePort().ToString(), "key");

            var e = Assert.Throws<HttpRequestException>(() => client.SendStatus());
            Assert.IsType<SocketException>(e.InnerException);
        }

        [Fact]
        public void GetBookingInfo_gives_the_checked_in_guests_of_a_room()
        {
            // Room 101 lists two checked-in guests. Room 103 is known but empty, so it gives an
            // empty list rather than an error.
            var bookings = CallaZa.GetBookingInfo("101");

            Assert.Equal(new[] { "B-1001", "B-1002" }, bookings.Guests.Select(g => g.BookingId));
            Assert.Equal(new DateTime(2026, 12, 10, 14, 0, 0), bookings.Guests[0].CheckInDate);
            Assert.Equal(new DateTime(2026, 12, 15, 12, 0, 0), bookings.Guests[1].CheckOutDate);
            Assert.Empty(CallaZa.GetBookingInfo("103").Guests);
        }

        [Fact]
        public void GetBookingInfo_failures_tell_an_unknown_room_from_other_errors()
        {
            var unknown = Assert.Throws<OperationCanceledException>(() => CallaZa.GetBookingInfo("999"));
            Assert.Equal("Указанный номер проживания не найден в Eldafen PMS", unknown.Message);

            // With a wrong key the room exists but the request is refused, giving the generic
            // status message instead of the unknown-room one.
            CallaZa._client = new PMSClient(Settings.Default.server, Settings.Default.port, "wrong-key");
            var refused = Assert.Throws<OperationCanceledException>(() => CallaZa.GetBookingInfo("101"));
            Assert.Equal("Произошла ошибка при получении статуса гостя", refused.Message);
        }

        [Fact]
        public void A_failing_reply_is_tried_once_and_then_retryDelayCount_times()
        {
            // A hotel id the PMS does not serve makes every reply fail. PmsTest sets
            // retryDelaySeconds to 0, so retries run at once. For example, a retryDelayCount of 3
            // gives 4 status requests.
            Settings.Default["hotelId"] = "other-hotel";

            CallaZa._client.SendStatus();

            Assert.Equal(1 + Settings.Default.retryDelayCount, Pms.Requests.Count(r => r.StartsWith("GET /pluginStatus")));
            // No attempt succeeded, so no heartbeat was recorded.
            Assert.Null(Pms.LastHeartbeat);
        }
    }
}
