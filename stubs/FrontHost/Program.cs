// The start: a stand-in of the POS host's part, not the host itself. It builds the in-memory host
// with one room-charge payment type, a cashier, a counteragent user for the room and one open
// order charged to the room, creates the CallaZa plug-in as the host does, raises the payment, the
// order's payment and its storno, and disposes the plug-in. Usage: FrontHost <room number>
using System;
using System.IO;
using System.Linq;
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
            HostOperations operations = NewHost();
            Order order = RoomChargedOrder(operations, args[0]);
            var notifications = new HostNotifications();
            PluginContext.Operations = operations;
            PluginContext.Notifications = notifications;
            PluginContext.Log = new ConsoleLog();
            PluginContext.Integration = new HostIntegration(Directory.CreateDirectory("PluginData").FullName);

            var plugin = new CallaZa.CallaZa();
            var viewManager = new HostViewManager("Возврат по просьбе гостя");
            notifications.BeforePaymentAdded.Raise((order.Payments[0], order, viewManager));
            notifications.BeforeProceedOrderPayment.Raise((order, viewManager, operations));
            notifications.OrderStorned.Raise((order, Guid.Empty, operations.Users[0]));
            plugin.Dispose();
        }

        /// <summary>The host with its currency, the room-charge payment type that paymentName names, and a cashier.</summary>
        public static HostOperations NewHost()
        {
            var operations = new HostOperations { Restaurant = new Restaurant { Currency = new Currency { IsoName = "RUB" } } };
            operations.PaymentTypes.Add(new PaymentType { Name = Settings.Default.paymentName, Kind = PaymentTypeKind.Credit });
            // The plug-in's pin setting names this cashier's PIN; it signs its order changes in with it.
            operations.Users.Add(new User { Name = "Кассир", Pin = "12344321" });
            return operations;
        }

        /// <summary>An open order of two products and a service, paid in full by room charge to the room's counteragent user.</summary>
        public static Order RoomChargedOrder(HostOperations operations, string roomNumber)
        {
            var room = new User { Name = roomNumber };
            operations.Users.Add(room);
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
            IPaymentType roomCharge = operations.PaymentTypes.Single(p => p.Kind == PaymentTypeKind.Credit);
            order.Payments = new[] { new PaymentItem { Type = roomCharge, Sum = order.ResultSum, AdditionalData = new CreditPaymentItemAdditionalData { CounteragentUserId = room.Id } } };
            operations.Orders.Add(order);
            return order;
        }
    }
}
