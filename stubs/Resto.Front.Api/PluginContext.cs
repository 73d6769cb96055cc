// Stand-in of the POS host's plug-in API (Resto.Front.Api), not the host itself: only the types
// and members the CallaZa plug-in uses. The host, here the FrontHost example or a test, sets the
// services before it creates the plug-in.
using System;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;

namespace Resto.Front.Api
{
    public static class PluginContext
    {
        public static IOperationService Operations { get; set; }
        public static INotificationService Notifications { get; set; }
        public static ILog Log { get; set; }
        public static IIntegrationService Integration { get; set; }
    }

    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
    }

    /// <summary>The host's plain log: every line goes to the console.</summary>
    public class ConsoleLog : ILog
    {
        public void Info(string message) => Console.WriteLine("INFO  " + message);
        public void Warn(string message) => Console.WriteLine("WARN  " + message);
        public void Error(string message) => Console.WriteLine("ERROR " + message);
    }

    public interface IIntegrationService
    {
        string GetDataStorageDirectoryPath();
    }

    public interface IReceiptPrinter
    {
    }

    public interface IOperationService
    {
        System.Collections.Generic.IReadOnlyList<IPaymentType> GetPaymentTypes();
        IUser GetUserById(Guid userId);
        IUser AuthenticateByPin(string pin);
        IOrder GetOrderById(Guid orderId);
        PastOrder GetPastOrder(Guid orderId);
        Restaurant GetHostRestaurant();
        void AddOrderExternalData(string key, ExternalDataItem item, IOrder order, IUser credentials);
        void AddNotificationMessage(string message, string source, TimeSpan? timeout);
        void AddWarningMessage(string message, string source);
        IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor processor);
    }

    public interface INotificationService
    {
        IObservable<(IReceiptPrinter printer, IViewManager viewManager)> CafeSessionOpening { get; }
        IObservable<IScreen> ScreenChanged { get; }
        IObservable<(IOrder order, IViewManager viewManager, IOperationService operationService)> BeforeProceedOrderPayment { get; }
        IObservable<(IPaymentItem paymentItem, IOrder order, IViewManager viewManager)> BeforePaymentAdded { get; }
        IObservable<(IOrder order, Guid orderTypeId, IUser user)> OrderStorned { get; }
        IObservable<(IOrder order, IUser user)> OrderBillCancelled { get; }
    }
}

namespace Resto.Front.Api.Extensions
{
    public static class ObservableExtensions
    {
        /// <summary>Subscribes a plain callback; disposing the result ends the subscription.</summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) =>
            source.Subscribe(new ActionObserver<T>(onNext));

        private sealed class ActionObserver<T> : IObserver<T>
        {
            private readonly Action<T> onNext;

            public ActionObserver(Action<T> onNext) => this.onNext = onNext;

            public void OnNext(T value) => onNext(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
