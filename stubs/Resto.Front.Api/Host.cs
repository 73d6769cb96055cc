// Stand-in of the POS host's services, not the host itself: plain in-memory payment types, users,
// orders and messages behind the plug-in API, and notifications that host code raises itself.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Data.View;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.Host
{
    public class HostOperations : IOperationService
    {
        public List<IPaymentType> PaymentTypes { get; } = new List<IPaymentType>();
        public List<User> Users { get; } = new List<User>();
        public List<Order> Orders { get; } = new List<Order>();
        public List<IChequeTaskProcessor> ChequeTaskProcessors { get; } = new List<IChequeTaskProcessor>();
        /// <summary>Warnings and notifications shown to the cashier, in order.</summary>
        public List<string> Messages { get; } = new List<string>();
        public Restaurant Restaurant { get; set; }

        public IReadOnlyList<IPaymentType> GetPaymentTypes() => PaymentTypes;

        public IUser GetUserById(Guid userId) => Users.FirstOrDefault(u => u.Id == userId);

        public IUser AuthenticateByPin(string pin) =>
            Users.FirstOrDefault(u => u.Pin == pin) ?? throw new UnauthorizedAccessException("No user has this PIN");

        public IOrder GetOrderById(Guid orderId) => Find(orderId);

        public PastOrder GetPastOrder(Guid orderId)
        {
            Order order = Find(orderId);
            return new PastOrder
            {
                OrderId = order.Id,
                Payments = order.Payments.Select(p => new PastPaymentItem { PaymentType = p.Type }).ToList(),
                PublicExternalData = order.ExternalData.Where(x => x.Value.IsPublic).ToDictionary(x => x.Key, x => x.Value.Value)
            };
        }

        public Restaurant GetHostRestaurant() => Restaurant;

        /// <summary>
        /// The credentials argument is ignored here, so any user can add external data to an order;
        /// the host checks that the given user has the right to change the order before it writes
        /// the data.
        /// </summary>
        public void AddOrderExternalData(string key, ExternalDataItem item, IOrder order, IUser credentials) =>
            Find(order.Id).ExternalData[key] = item;

        /// <summary>
        /// The timeout is ignored here: the message is only recorded and printed, while the host
        /// shows it to the cashier and hides it again when the timeout runs out.
        /// </summary>
        public void AddNotificationMessage(string message, string source, TimeSpan? timeout) => Show("NOTIFICATION", message, source);

        public void AddWarningMessage(string message, string source) => Show("WARNING", message, source);

        /// <summary>
        /// Processors are only listed here, and no code in this class calls them, while the host
        /// calls each registered processor before and after its cheque operations.
        /// </summary>
        public IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor processor)
        {
            ChequeTaskProcessors.Add(processor);
            return new Unsubscriber(() => ChequeTaskProcessors.Remove(processor));
        }

        private Order Find(Guid orderId) => Orders.Single(o => o.Id == orderId);

        private void Show(string kind, string message, string source)
        {
            Messages.Add(message);
            Console.WriteLine($"{kind} [{source}] {message}");
        }
    }

    public class HostNotifications : INotificationService
    {
        public Subject<(IReceiptPrinter printer, IViewManager viewManager)> CafeSessionOpening { get; } = new Subject<(IReceiptPrinter, IViewManager)>();
        public Subject<IScreen> ScreenChanged { get; } = new Subject<IScreen>();
        public Subject<(IOrder order, IViewManager viewManager, IOperationService operationService)> BeforeProceedOrderPayment { get; } = new Subject<(IOrder, IViewManager, IOperationService)>();
        public Subject<(IPaymentItem paymentItem, IOrder order, IViewManager viewManager)> BeforePaymentAdded { get; } = new Subject<(IPaymentItem, IOrder, IViewManager)>();
        public Subject<(IOrder order, Guid orderTypeId, IUser user)> OrderStorned { get; } = new Subject<(IOrder, Guid, IUser)>();
        public Subject<(IOrder order, IUser user)> OrderBillCancelled { get; } = new Subject<(IOrder, IUser)>();

        IObservable<(IReceiptPrinter printer, IViewManager viewManager)> INotificationService.CafeSessionOpening => CafeSessionOpening;
        IObservable<IScreen> INotificationService.ScreenChanged => ScreenChanged;
        IObservable<(IOrder order, IViewManager viewManager, IOperationService operationService)> INotificationService.BeforeProceedOrderPayment => BeforeProceedOrderPayment;
        IObservable<(IPaymentItem paymentItem, IOrder order, IViewManager viewManager)> INotificationService.BeforePaymentAdded => BeforePaymentAdded;
        IObservable<(IOrder order, Guid orderTypeId, IUser user)> INotificationService.OrderStorned => OrderStorned;
        IObservable<(IOrder order, IUser user)> INotificationService.OrderBillCancelled => OrderBillCancelled;
    }

    /// <summary>A notification the host raises; an exception thrown by a subscriber reaches the host.</summary>
    public class Subject<T> : IObservable<T>
    {
        private readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            return new Unsubscriber(() => observers.Remove(observer));
        }

        public void Raise(T value)
        {
            foreach (IObserver<T> observer in observers.ToList())
                observer.OnNext(value);
        }
    }

    public class HostIntegration : IIntegrationService
    {
        private readonly string dataDirectory;

        public HostIntegration(string dataDirectory) => this.dataDirectory = dataDirectory;

        public string GetDataStorageDirectoryPath() => dataDirectory;
    }

    /// <summary>Answers every keyboard dialog with the text the host was given.</summary>
    public class HostViewManager : IViewManager
    {
        private readonly string answer;

        public HostViewManager(string answer) => this.answer = answer;

        /// <summary>
        /// The title, initial text and multiline flag are ignored and no cashier is asked, unlike
        /// the host, which shows an on-screen keyboard and returns what the cashier types there.
        /// </summary>
        public IInputDialogResult ShowExtendedKeyboardDialog(string title, string initialText, bool multiline) =>
            new StringInputDialogResult(answer);
    }

    internal sealed class Unsubscriber : IDisposable
    {
        private readonly Action unsubscribe;

        public Unsubscriber(Action unsubscribe) => this.unsubscribe = unsubscribe;

        public void Dispose() => unsubscribe();
    }

    public class User : IUser
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public string Pin { get; set; }
    }

    public class PaymentType : IPaymentType
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public PaymentTypeKind Kind { get; set; }
        public bool PrintCheque { get; set; }
    }

    public class PaymentItem : IPaymentItem
    {
        public IPaymentType Type { get; set; }
        public decimal Sum { get; set; }
        public PaymentItemAdditionalData AdditionalData { get; set; }
    }

    public class Order : IOrder
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public OrderStatus Status { get; set; }
        public DateTime OpenTime { get; set; } = DateTime.Now;
        public bool IsFastFoodOrder { get; set; }
        public bool IsFiscalizedBeforePayment { get; set; }
        /// <summary>Without discounts the full sum is the result sum.</summary>
        public decimal FullSum => ResultSum;
        public decimal ResultSum =>
            Items.OfType<IOrderProductItem>().Sum(i => i.Price * i.Amount) + Items.OfType<IOrderServiceItem>().Sum(i => i.ResultSum);
        public IReadOnlyList<Table> Tables { get; set; } = new[] { new Table { RestaurantSection = new RestaurantSection() } };
        public IReadOnlyList<IOrderRootItem> Items { get; set; } = new IOrderRootItem[0];
        public IReadOnlyList<IPaymentItem> Payments { get; set; } = new IPaymentItem[0];
        public Dictionary<string, ExternalDataItem> ExternalData { get; } = new Dictionary<string, ExternalDataItem>();
    }

    public class OrderProductItem : IOrderProductItem
    {
        public Product Product { get; set; }
        public decimal Price { get; set; }
        public decimal Amount { get; set; }
    }

    public class OrderServiceItem : IOrderServiceItem
    {
        public Product Service { get; set; }
        public decimal ResultSum { get; set; }
    }
}
