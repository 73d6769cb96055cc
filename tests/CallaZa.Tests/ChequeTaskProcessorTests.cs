/*
 * Tests ChequeTaskProcessor.BeforeDoChequeAction on refund and sale cheques for orders charged to
 * a room. A refund of an open order, with no PastOrderId, returns the cheque's credit sum with the
 * reason text the view manager supplies. A refund of a past order returns the card payment to the
 * booking in the order's CashlessTD data, and only once. Without that data the refund fails with
 * PaymentActionFailedException. A sale cheque sends no return.
 */
using System.Linq;
using Newtonsoft.Json;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.Host;
using Xunit;

namespace Resto.Front.Api.CallaZa.Tests
{
    public class ChequeTaskProcessorTests : HostTest
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own processor and
        /// view manager.
        /// </summary>
        private readonly ChequeTaskProcessor processor = new ChequeTaskProcessor();
        private readonly HostViewManager viewManager = new HostViewManager("Блюдо не подано");

        /// <summary>
        /// The card sum varies, while CreditSum is fixed at 1350, so each test can tell which of
        /// the two the processor returned.
        /// </summary>
        private BillTask Refund(Host.Order order, decimal cardSum) => new BillTask
        {
            OrderId = order.Id,
            IsRefund = true,
            CardPayments = new[] { new CardPaymentItem { Name = CallaZa.CreditPaymentType.Name, Sum = cardSum } },
            CreditSum = 1350m
        };

        [Fact]
        public void A_refund_of_an_open_order_returns_the_cheque_credit_sum_with_the_typed_reason()
        {
            var order = RoomChargedOrder("101");
            CallaZa.SendOrder(order, "B-1001");

            // An open order gives a null result and one return of 1350, the credit sum, not the
            // 450 card sum.
            var result = processor.BeforeDoChequeAction(Refund(order, 450m), null, new CashRegisterChequeExtensions(), viewManager);

            Assert.Null(result);
            var returned = Assert.Single(Pms.Returns[order.Id]);
            Assert.Equal(1350m, returned.ReturnSum);
            Assert.Equal("Блюдо не подано", returned.Reason);
        }

        [Fact]
        public void A_refund_of_a_past_order_returns_the_card_payment_once_for_the_booking_in_its_external_data()
        {
            var order = RoomChargedOrder("102");
            CallaZa.SendOrder(order, "B-1003");
            // This writes the same JSON shape the payment handler stores, naming booking B-1003
            // for room 102.
            string data = JsonConvert.SerializeObject(new CallaZa.EldafenExternalData { BookingId = "B-1003", RoomNumber = "102", Sum = 1350m });
            Host.AddOrderExternalData("CashlessTD", new ExternalDataItem(data, true), order, null);
            var pastOrder = new CashRegisterChequeExtensions { PastOrderId = order.Id };

            processor.BeforeDoChequeAction(Refund(order, 450m), null, pastOrder, viewManager);
            // The repeated refund adds no second return: the single return is 450, the card sum.
            processor.BeforeDoChequeAction(Refund(order, 450m), null, pastOrder, viewManager);

            var returned = Assert.Single(Pms.Returns[order.Id]);
            Assert.Equal(450m, returned.ReturnSum);
            Assert.Equal("B-1003", returned.BookingId);
        }

        [Fact]
        public void A_refund_of_a_room_charged_past_order_without_booking_data_fails()
        {
            // The order was never sent and has no CashlessTD data, so the past-order refund has no
            // booking to return to.
            var order = RoomChargedOrder("101");

            Assert.Throws<PaymentActionFailedException>(() =>
                processor.BeforeDoChequeAction(Refund(order, 450m), null, new CashRegisterChequeExtensions { PastOrderId = order.Id }, viewManager));
        }

        [Fact]
        public void A_sale_cheque_passes_through_without_a_return()
        {
            var order = RoomChargedOrder("101");
            CallaZa.SendOrder(order, "B-1001");
            var sale = Refund(order, 1350m);
            // With IsRefund cleared the same cheque is a sale, and no POST to /orderReturn is
            // made.
            sale.IsRefund = false;

            Assert.Null(processor.BeforeDoChequeAction(sale, null, new CashRegisterChequeExtensions(), viewManager));
            Assert.DoesNotContain(Pms.Requests, r => r.StartsWith("POST /orderReturn"));
        }
    }
}
