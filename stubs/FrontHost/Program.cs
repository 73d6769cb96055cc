// The start: a stand-in of the POS host's part, not the host itself. It builds the in-memory host
// with one room-charge payment type, a counteragent user for the room, a cashier and one open
// order charged to the room, creates the CallaZa plug-in as the host does, raises the payment, the
// order's payment and its storno, and disposes the plug-in. Usage: FrontHost <room number>
using System;
using System.IO;
using Resto.Front.Api.CallaZa.Properties;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Host;

namespace Resto.Front.Api.FrontHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var roomCharge = new PaymentType { Name = Settings.Default.paymentName, Kind = PaymentTypeKind.Credit };
            var room = new User { Name = args[0] };
            // The plug-in signs its order changes in with this cashier's PIN.
            var cashier = new User { Name = "Кассир", Pin = "12344321" };
            var order = new Order
            {
                Status = OrderStatus.Bill,
                Items = new IOrderRootItem[]
                {
                    new OrderProductItem { Product = new Product { Name = "Борщ" }, Price = 450, Amount = 2 },
                    new OrderProductItem { Product = new Product { Name = "Чай" }, Price = 150, Amount = 1 },
                    new OrderServiceItem { Service = new Product { Name = "Доставка в номер" }, ResultSum = 300 }
                }
            };
            order.Payments = new[] { new PaymentItem { Type = roomCharge, Sum = order.ResultSum, AdditionalData = new CreditPaymentItemAdditionalData { CounteragentUserId = room.Id } } };

            var operations = new HostOperations { Restaurant = new Restaurant { Currency = new Currency { IsoName = "RUB" } } };
            operations.PaymentTypes.Add(roomCharge);
            operations.Users.AddRange(new[] { room, cashier });
            operations.Orders.Add(order);
            var notifications = new HostNotifications();
            PluginContext.Operations = operations;
            PluginContext.Notifications = notifications;
            PluginContext.Log = new ConsoleLog();
            PluginContext.Integration = new HostIntegration(Directory.CreateDirectory("PluginData").FullName);

            var plugin = new CallaZa.CallaZa();
            var viewManager = new HostViewManager("Возврат по просьбе гостя");
            notifications.BeforePaymentAdded.Raise((order.Payments[0], order, viewManager));
            notifications.BeforeProceedOrderPayment.Raise((order, viewManager, operations));
            notifications.OrderStorned.Raise((order, Guid.Empty, cashier));
            plugin.Dispose();
        }
    }
}
