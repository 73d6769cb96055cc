/*
 * Exercises CallaZa's room-charge flow against the PMS replacement and in-memory host that
 * HostTest sets up: charging an order to a booking, returning parts of it, charging through the
 * payment handler, and the heartbeat callback. Each test builds a fresh room-charged order and
 * drives either a static CallaZa entry point or a private handler through Raise. It then checks
 * what the PMS recorded in Pms.Charges and Pms.Returns, and the records CallaZa keeps in
 * data.json. Failures are expected as OperationCanceledException carrying the PMS or plug-in
 * message, or as the exception Raise rethrows unwrapped.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Resto.Front.Api.CallaZa.Properties;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.UI;
using Xunit;

namespace Resto.Front.Api.CallaZa.Tests
{
    public class CallaZaTests : HostTest
    {
        [Fact]
        public void SendOrder_charges_the_order_to_the_booking_and_keeps_a_Pay_record()
        {
            var order = RoomChargedOrder("101");

            CallaZa.SendOrder(order, "B-1001");

            var charge = Pms.Charges[order.Id];
            // Items keep their order as (price, quantity) pairs, and the zero-quantity line is
            // still sent.
            Assert.Equal(new[] { (450m, 2m), (150m, 1m), (300m, 0m) }, charge.Items.Select(i => (i.Price, i.Quantity)));
            Assert.Equal("room_surcharge", charge.Status);
            // The total is 450×2 + 150×1 = 1350, so the zero-quantity item at 300 adds nothing.
            Assert.Equal(1350m, charge.TotalSum);
            Assert.Equal("RUB", charge.Currency);
            // The Pay record is read back from the file through a fresh ListStorage over the same
            // name.
            var record = new ListStorage<CallaZa.EldafenData>("data.json").GetData(order.Id);
            Assert.Equal(CallaZa.MethodType.Pay, record.Operation.MethodType);
            Assert.Equal(CallaZa.Status.Success, record.Operation.Status);
        }

        [Fact]
        public void SendOrder_for_a_booking_not_in_the_room_fails_with_the_PMS_error_and_marks_the_record()
        {
            var order = RoomChargedOrder("101");

            // Room 101 lists only B-1001 and B-1002, so the PMS rejects B-1003 and its message
            // reaches the caller unchanged.
            var e = Assert.Throws<OperationCanceledException>(() => CallaZa.SendOrder(order, "B-1003"));

            Assert.Equal("Booking B-1003 is not checked in to room 101", e.Message);
            // A record is stored for the order even when the charge fails, with Error status.
            Assert.Equal(CallaZa.Status.Error, new ListStorage<CallaZa.EldafenData>("data.json").GetData(order.Id).Operation.Status);
        }

        [Fact]
        public void CancelAndReturn_returns_up_to_the_charge_under_one_Return_record()
        {
            var order = RoomChargedOrder("101");
            CallaZa.SendOrder(order, "B-1001");

            // Two returns of 500 and 300 take 800 of the 1350 charge.
            CallaZa.CancelAndReturn(order, 500m, "Гость отказался");
            CallaZa.CancelAndReturn(order, 300m);
            // The third call, with no sum, fails with the plug-in's own return-error message, and
            // only the first two returns reach the PMS.
            var e = Assert.Throws<OperationCanceledException>(() => CallaZa.CancelAndReturn(order));

            Assert.Equal("Ошибка отправки запроса на возврат заказа", e.Message);
            Assert.Equal(new[] { 500m, 300m }, Pms.Returns[order.Id].Select(r => r.ReturnSum));
            Assert.Equal("B-1001", Pms.Returns[order.Id][0].BookingId);
            // All returns of one order share a single Return record instead of adding one per
            // call.
            Assert.Single(CallaZa.Storage.GetAllData(), d => d.OrderId == order.Id && d.Operation.MethodType == CallaZa.MethodType.Return);
        }

        /// <summary>
        /// Passes the order, no view manager and the host as the operation service, as the
        /// handler's tuple argument.
        /// </summary>
        private void ProceedPayment(IOrder order) =>
            Raise("BeforeProceedOrderPayment", ValueTuple.Create<IOrder, IViewManager, IOperationService>(order, null, Host));

        [Fact]
        public void BeforeProceedOrderPayment_charges_the_chosen_booking_signed_in_with_the_pin_setting()
        {
            var order = RoomChargedOrder("101");
            // The booking dictionary entry selects B-1002 for the order, so the handler charges it
            // without asking through a view manager.
            CallaZa._bookingDictionary[order.Id] = "B-1002";
            string pin = Settings.Default.pin;
            // The user's pin and the pin setting must match for the handler to sign in.
            // Settings.Default is shared, so the old value is restored in finally.
            Host.Users[0].Pin = "4321";
            Settings.Default["pin"] = "4321";
            try
            {
                ProceedPayment(order);
            }
            finally
            {
                Settings.Default["pin"] = pin;
            }

            Assert.Equal("B-1002", Pms.Charges[order.Id].BookingId);
            // The handler stores booking, room and sum as JSON under the CashlessTD key, which the
            // past-order refund path later reads.
            var external = JsonConvert.DeserializeObject<CallaZa.EldafenExternalData>(order.ExternalData["CashlessTD"].Value);
            Assert.Equal(("B-1002", "101", 1350m), (external.BookingId, external.RoomNumber, external.Sum));
        }

        [Fact]
        public void BeforeProceedOrderPayment_stops_a_payment_it_could_not_send()
        {
            var order = RoomChargedOrder("101");
            // With no tables the handler fails with ArgumentOutOfRangeException before any charge
            // reaches the PMS, yet still shows exactly one host message.
            order.Tables = new Table[0];

            Assert.Throws<ArgumentOutOfRangeException>(() => ProceedPayment(order));

            Assert.False(Pms.Charges.ContainsKey(order.Id));
            Assert.Single(Host.Messages);
        }

        [Fact]
        public void StateCallback_sends_the_heartbeat_and_keeps_a_failure_on_the_timer_thread()
        {
            Raise("StateCallback", null);
            Assert.NotNull(Pms.LastHeartbeat);

            // Once the server is stopped the heartbeat fails, and the callback must contain that
            // failure, so Record.Exception returns null.
            Pms.Dispose();
            Assert.Null(Record.Exception(() => Raise("StateCallback", null)));
        }
    }
}
