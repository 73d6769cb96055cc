using System;
using System.IO;
using Resto.Front.Api.CallaZa.Properties;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Host;

namespace Resto.Front.Api.CallaZa.Tests
{
    /// <summary>
    /// The in-memory host beside the PMS replacement, with the plug-in's static state set as its
    /// constructor sets it (the constructor itself needs WPF).
    /// </summary>
    public abstract class HostTest : PmsTest
    {
        protected readonly HostOperations Host = new HostOperations { Restaurant = new Restaurant { Currency = new Currency { IsoName = "RUB" } } };
        protected readonly PaymentType RoomCharge = new PaymentType { Name = Settings.Default.paymentName, Kind = PaymentTypeKind.Credit };
        protected readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "callaza-" + Guid.NewGuid());

        protected HostTest()
        {
            Directory.CreateDirectory(DataDirectory);
            Host.PaymentTypes.Add(RoomCharge);
            PluginContext.Operations = Host;
            PluginContext.Notifications = new HostNotifications();
            PluginContext.Integration = new HostIntegration(DataDirectory);
            CallaZa.Storage = new ListStorage<CallaZa.EldafenData>("data.json");
            CallaZa.currency = PluginContext.Operations.GetHostRestaurant().Currency.IsoName;
        }

        /// <summary>An open order of two products and a service, paid in full by room charge.</summary>
        protected Order RoomChargedOrder(string roomNumber)
        {
            var room = new User { Name = roomNumber };
            Host.Users.Add(room);
            var order = new Order
            {
                Items = new IOrderRootItem[]
                {
                    new OrderProductItem { Product = new Product { Name = "Борщ" }, Price = 450, Amount = 2 },
                    new OrderProductItem { Product = new Product { Name = "Чай" }, Price = 150, Amount = 1 },
                    new OrderServiceItem { Service = new Product { Name = "Доставка в номер" }, ResultSum = 300 }
                }
            };
            order.Payments = new[] { new PaymentItem { Type = RoomCharge, Sum = order.ResultSum, AdditionalData = new CreditPaymentItemAdditionalData { CounteragentUserId = room.Id } } };
            Host.Orders.Add(order);
            return order;
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(DataDirectory, true);
        }
    }
}
