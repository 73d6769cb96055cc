/*
 * Links the POS credit payment type to a hotel booking service. When a credit payment is added, it
 * looks up the guests for the room named by the payment's counteragent user and asks the cashier
 * to choose one. It then keeps that guest's booking id in a static dictionary and in a JSON-backed
 * list. When the order is paid, the booking, room and credit sum go into the order's external
 * data, and the order items are sent to the service. Storno and bill cancellation send a return
 * for the credit sum, and past orders are returned from the external data saved earlier. A timer
 * and session opening send status pings, and a private WPF dispatcher thread is started when the
 * host has none, so the guest dialog can be shown.
 */
using Newtonsoft.Json;
using Resto.Front.Api.CallaZa.Clients;
using Resto.Front.Api.CallaZa.Exceptions;
using Resto.Front.Api.CallaZa.Properties;
using Resto.Front.Api.CallaZa.Requests;
using Resto.Front.Api.CallaZa.Responses;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.UI;
using System.Net.Http;
using System.Windows;
using System.Threading;
using IOrder = Resto.Front.Api.Data.Orders.IOrder;

namespace Resto.Front.Api.CallaZa
{
    [PluginLicenseModuleId(21084318)]
    public class CallaZa : IFrontPlugin, IDisposable, IObserver<IScreen>
    {
        /// <summary>
        /// Maps order id to chosen booking id, filled by SaveToStorage. It lives only in memory, so
        /// every reader falls back to Storage.GetData when the order is missing here.
        /// </summary>
        public static ConcurrentDictionary<Guid, string> _bookingDictionary = new ConcurrentDictionary<Guid, string>();

        /// <summary>
        /// Stays null if the constructor fails to create it. CafeSessionOpening calls it through a
        /// null-conditional.
        /// </summary>
        public static PMSClient _client;

        /// <summary>
        /// Uses the sendStatus setting as both the first delay and the period of StateCallback.
        /// Dispose disposes it.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Order ids already returned by ReturnPastOrder. A repeated call for one of these ids
        /// sends nothing.
        /// </summary>
        private static List<Guid> stornedOrders = new List<Guid>();

        /// <summary>
        /// Set only when InitializeUiDispatcher created its own Application, so
        /// ShutdownUiDispatcher stops only that one.
        /// </summary>
        private static bool ownsUiDispatcher;

        /// <summary>
        /// Looked up again on every read and not cached. It is null when no payment type has both
        /// the kind and the configured name.
        /// </summary>
        public static IPaymentType CreditPaymentType => PluginContext.Operations.GetPaymentTypes()
                .FirstOrDefault(x => x.Kind == (PaymentTypeKind)3 && x.Name == Settings.Default.paymentName);

        /// <summary>
        /// Restaurant currency ISO name, read once in the constructor and put into every order and
        /// return request.
        /// </summary>
        public static string currency;

        /// <summary>
        /// Kept current by OnNext from ScreenChanged. BeforeProceedOrderPayment reads it to decide
        /// whether to send the order at that moment.
        /// </summary>
        public static IScreen CurrentScreen { get; set; }

        /// <summary>
        /// Each subscription is pushed here, and Dispose pops them, so they end in reverse order.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        /// <summary>
        /// Backed by data.json and emptied at every cafe session opening.
        /// </summary>
        public static ListStorage<EldafenData> Storage { get; set; }

        /// <summary>
        /// An order can gather several records: one from the guest choice with no operation, and
        /// others for pay and return. GetData picks among them by operation method type.
        /// </summary>
        public class EldafenData : IStorageItem
        {
            public Guid OrderId { get; set; }

            public string BookingId { get; set; }

            public string RoomNumber { get; set; }

            public EldafenOperation Operation { get; set; }
        }

        /// <summary>
        /// Serialized into the order's CashlessTD external data by SaveData and read back by
        /// ReturnPastOrder for past-order returns.
        /// </summary>
        public class EldafenExternalData
        {
            public string Type { get; set; } = "CreditEldafen";

            public decimal Sum { get; set; }

            public string BookingId { get; set; }

            public string RoomNumber { get; set; }
        }

        /// <summary>
        /// The dispatcher is set up first so the guest dialog can be shown later. A failed client
        /// creation is logged and announced, but the constructor still finishes subscribing.
        /// </summary>
        public CallaZa()
        {
            InitializeUiDispatcher();
            try
            {
                _client = new PMSClient(Settings.Default.server, Settings.Default.port, Settings.Default.apiKey);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.ToString());
                PluginContext.Operations.AddNotificationMessage("Невозможно подлючиться к сервису Eldafen, работа плагина невозможна", "Eldafen", null);
            }
            Storage = new ListStorage<EldafenData>("data.json");
            subscriptions = new Stack<IDisposable>();

            subscriptions.Push(PluginContext.Notifications.CafeSessionOpening.Subscribe(CafeSessionOpening));
            subscriptions.Push(PluginContext.Notifications.ScreenChanged.Subscribe(this));

            subscriptions.Push(PluginContext.Notifications.BeforeProceedOrderPayment.Subscribe(BeforeProceedOrderPayment));
            subscriptions.Push(PluginContext.Notifications.BeforePaymentAdded.Subscribe(BeforePaymentAdded));
            subscriptions.Push(PluginContext.Notifications.OrderStorned.Subscribe(OrderStorned));
            currency = PluginContext.Operations.GetHostRestaurant().Currency.IsoName;
            // A cancelled bill returns only what was charged to the room, as a storno does.
            subscriptions.Push(PluginContext.Notifications.OrderBillCancelled.Subscribe((context) =>
            {
                if (context.Item1.Payments.Any(p => p.Type.Id == CreditPaymentType.Id))
                {
                    PluginContext.Log.Info("OrderBillCancelled");
                    CancelAndReturn(context.Item1, context.Item1.Payments.Where(p => p.Type.Id == CreditPaymentType.Id).Sum(p => p.Sum));
                }
            }));
            // The registration returns a disposable, so it is ended in Dispose like the
            // notification subscriptions.
            subscriptions.Push(PluginContext.Operations.RegisterChequeTaskProcessor(new ChequeTaskProcessor()));

            // A second CafeSessionOpening handler, alongside the status ping subscribed above.
            // This one empties the storage and writes it out.
            subscriptions.Push(PluginContext.Notifications.CafeSessionOpening.Subscribe(x =>
            {
                Storage.RemoveAllData();
                Storage.Save();
            }));
            timer = new System.Threading.Timer(StateCallback, null, Settings.Default.sendStatus, Settings.Default.sendStatus);
        }

        /// <summary>
        /// Returns only the credit part of a stornoed order, with a null reason. For example,
        /// credit 300 and cash 200 gives a return of 300.
        /// </summary>
        private void OrderStorned((IOrder order, Guid orderTypeId, Data.Security.IUser user) tuple)
        {
            PluginContext.Log.Info("OrderStorned");
            if (tuple.order.Payments.Any(p => p.Type.Id == CreditPaymentType.Id))
            {
                decimal sum = tuple.order.Payments.Where(p => p.Type.Id == CreditPaymentType.Id).Sum(p => p.Sum);
                PluginContext.Log.Info("Возврат оплат");
                CancelAndReturn(tuple.order, sum, null);

            }
        }

        /// <summary>
        /// Runs before a payment is added, and only for the credit type. Any exception thrown here
        /// stops the payment. A connection failure becomes a warning plus a bare
        /// OperationCanceledException, and any other error is shown and rethrown.
        /// </summary>
        private void BeforePaymentAdded((IPaymentItem paymentItem, IOrder order, IViewManager viewManager) tuple)
        {
            try
            {
                if (tuple.paymentItem.Type.Id != CreditPaymentType.Id) 
                    return;
                // The room number is the name of the counteragent user on the credit payment.
                string roomNumber = PluginContext.Operations.GetUserById((tuple.paymentItem.AdditionalData as CreditPaymentItemAdditionalData).CounteragentUserId)?.Name;
                BookingInfoResponse bookings = GetBookingInfo(roomNumber);
                // An empty guest list means nobody is checked in, and the payment is refused.
                if (!bookings.Guests.Any())
                    throw new OperationCanceledException("Операция недоступна – гость еще не заселен");
                var guest = GetCurrentBookingInfo(tuple.viewManager, bookings);
                SaveToStorage(tuple.order, roomNumber, guest);
            }
            catch (HttpRequestException)
            {
                PluginContext.Operations.AddWarningMessage("Отсутствует соединение с сервисом Eldafen — проверьте подключение интернета к кассе. \r\nЕсли нет интернета(красный круг справа наверху) - восстановите интернет на кассе и попробуйте снова.", "CallaZa");
                throw new OperationCanceledException();
            }
            catch (Exception e)
            {
                PluginContext.Operations.AddWarningMessage(e.Message, "CallaZa");
                throw;
            }
        }

        /// <summary>
        /// Sends the order to the service before payment only in certain cases. Either the credit
        /// type prints no cheque, or the screen and fiscal settings match one of the flags computed
        /// below. If none of these holds, nothing is sent here.
        /// </summary>
        private void BeforeProceedOrderPayment((Data.Orders.IOrder order, IViewManager viewManager, IOperationService operationService) tuple)
        {

            PluginContext.Log.Info("BeforeDoCheque " + tuple.order.Status.ToString());

            if (tuple.order.Payments.Any(p=>p.Type.Id==CreditPaymentType.Id))
            {
                try
                {
                    // Takes the fiscal-before-payment setting from the section of the order's
                    // first table.
                    bool fiscalChequeBeforePaymentEnabled = tuple.order.Tables[0].RestaurantSection.FiscalChequeBeforePaymentEnabled;
                    PluginContext.Log.Info("fiscalChequeBeforePaymentEnabled "+fiscalChequeBeforePaymentEnabled.ToString());
                    // Fast-food case: fiscal-before-payment is off, or it is on and the order is
                    // already fiscalized, and the cashier is on the edit or pay screen.
                    bool payFastFoodOrder = ((tuple.order.IsFiscalizedBeforePayment && fiscalChequeBeforePaymentEnabled) || !fiscalChequeBeforePaymentEnabled) && tuple.order.IsFastFoodOrder && (CurrentScreen is IOrderEditScreen || CurrentScreen is IOrderPayScreen);
                    bool payWithFz = !tuple.order.IsFastFoodOrder && fiscalChequeBeforePaymentEnabled && tuple.order.IsFiscalizedBeforePayment && CurrentScreen is ISectionSchemaScreen;
                    // With fiscal-before-payment off, paying from the orders-by-tables screen
                    // sends the order. For example, a table order paid from that list passes here
                    // even when the credit type prints a cheque.
                    bool payWithDisabledFz = !fiscalChequeBeforePaymentEnabled && CurrentScreen is IOrdersByTablesScreen;
                    PluginContext.Log.Info("payFastFoodOrder " + payFastFoodOrder + " payWithFz " + payWithFz + " payWithDisabledFz " + payWithDisabledFz+" CurrentScreen is "+ CurrentScreen?.GetType()+ " фискализированный тип оплат "+CreditPaymentType.PrintCheque);

                    if (!CreditPaymentType.PrintCheque || payWithDisabledFz || payFastFoodOrder)
                    {
                        string roomNumber = GetUserName(tuple.order.Payments, tuple.operationService);
                        if (!_bookingDictionary.TryGetValue(tuple.order.Id, out string bookingId))
                            bookingId = Storage.GetData(tuple.order.Id)?.BookingId;
                        // External data is written before SendOrder, so the booking and sum are on
                        // the order even if sending then fails.
                        SaveData(tuple.order, tuple.operationService, roomNumber, bookingId);
                        SendOrder(tuple.order, bookingId);
                    }
                }
                catch (HttpRequestException)
                {
                    PluginContext.Operations.AddWarningMessage("Отсутствует соединение с сервисом Eldafen — проверьте подключение интернета к кассе. \r\nЕсли нет интернета(красный круг справа наверху) - восстановите интернет на кассе и попробуйте снова.", "CallaZa");
                    throw new OperationCanceledException();
                }
                catch (OperationCanceledException e)
                {
                    PluginContext.Operations.AddWarningMessage(e.Message, "CallaZa");
                    throw;
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message);
                    PluginContext.Operations.AddWarningMessage(e.Message, "CallaZa");
                    throw;
                }
            }
        }

        /// <summary>
        /// Sums only the credit payments; for example, credit payments of 150 and 50 store Sum 200.
        /// The write is authenticated with the configured PIN, and the order is fetched again by
        /// id.
        /// </summary>
        private static void SaveData(IOrder order,IOperationService os, string roomNumber, string bookingId)
        {
            decimal sum = order.Payments.Where(p => p.Type.Id == CreditPaymentType.Id).Sum(x => x.Sum);
            string externalData = JsonConvert.SerializeObject(new EldafenExternalData { BookingId = bookingId, RoomNumber = roomNumber, Sum = sum });
            PluginContext.Log.Info("AddOrderExternalData\r\n" + externalData);
            os.AddOrderExternalData("CashlessTD", new ExternalDataItem(externalData, true), PluginContext.Operations.GetOrderById(order.Id), os.AuthenticateByPin(Settings.Default.pin));
        }

        /// <summary>
        /// Records the choice both in the dictionary and as a storage record with no operation.
        /// </summary>
        private static void SaveToStorage(IOrder order, string roomNumber, Guest guest)
        {
            PluginContext.Log.Info($"Запоминаем BookingId {guest.BookingId} для {order.Id}");
            _bookingDictionary[order.Id] = guest.BookingId;
            EldafenData data = new EldafenData
            {
                BookingId = guest.BookingId,
                OrderId = order.Id,
                RoomNumber = roomNumber
            };
            Storage.AddData(data);
        }

        /// <summary>
        /// Shows the guest dialog synchronously on the application dispatcher. A dialog closed
        /// without a guest throws inside Invoke, and that exception reaches the catch below and
        /// becomes an OperationCanceledException with its message. The result is the guest whose id
        /// matches the choice, or null if none matches.
        /// </summary>
        private Guest GetCurrentBookingInfo(IViewManager viewManager, BookingInfoResponse bookings)
        {
            try
            {
                Reservation window = null;
                // Check-in and check-out dates are shown as day.month.year.
                ReservationViewModel reservationViewModel = new ReservationViewModel(bookings.RoomNumber, bookings.Guests.Select(g => new ReservationItem { Name = g.Name + " " + g.Surname, BookingId = g.BookingId, Id = g.Id, CheckIn = g.CheckInDate.ToString("dd.MM.yyyy"), CheckOut = g.CheckOutDate.ToString("dd.MM.yyyy") }).ToList());
                Application.Current.Dispatcher.Invoke(() =>
                {
                    window = new Reservation(viewManager, reservationViewModel);
                    window.ShowDialog();
                   
                    if (string.IsNullOrEmpty(window.GuestId))
                        throw new EldafenCancelException("Выбор гостя отменён пользователем.");
                });

                return bookings.Guests.FirstOrDefault(g => g.Id == window.GuestId);
            }
            catch (EldafenCancelException e)
            {
                PluginContext.Log.Error(e.ToString());
                throw new OperationCanceledException(e.Message);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Uses the first payment that has a counteragent user and throws when there is none. It
        /// returns null when no user has that id.
        /// </summary>
        private static string GetUserName(IReadOnlyCollection<IPaymentItem> paymentItems, IOperationService os)
        {
            var counteragentUserId = paymentItems.Select(x => (x.AdditionalData as CreditPaymentItemAdditionalData)?.CounteragentUserId).FirstOrDefault(x => x.HasValue);
            if (!counteragentUserId.HasValue)
                throw new OperationCanceledException("Не удалось определить пользователя");

            string roomNumber = os.GetUserById(counteragentUserId.Value)?.Name;
            PluginContext.Log.Info("roomNumber " + roomNumber);
            return roomNumber;
        }

        /// <summary>
        /// Sends a return for an open order. With no sum it uses the full order sum; for example, a
        /// null sum on a 1200 order returns 1200. It does nothing while integration is off. An
        /// existing return record for the order is reused, and a new one is added otherwise.
        /// </summary>
        public static void CancelAndReturn(IOrder order, decimal? sum = null, string reason = "Причина")
        {
            // Reference loops are ignored so the order object graph can be serialized for the log.
            PluginContext.Log.Info(JsonConvert.SerializeObject(order, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));

            if (!Settings.Default.integrationActive)
                return;

            EldafenData data = Storage.GetData(order.Id, x => x.Operation?.MethodType == CallaZa.MethodType.Return);

            try
            {
                string roomNumber = GetUserName(order.Payments, PluginContext.Operations);
                if (!_bookingDictionary.TryGetValue(order.Id, out string bookingId))
                    bookingId = Storage.GetData(order.Id)?.BookingId;
                if (data == null)
                {
                    data = new EldafenData
                    {
                        BookingId = bookingId,
                        OrderId = order.Id,
                        RoomNumber = roomNumber
                    };
                    Storage.AddData(data);
                }
                OrderReturnRequest request = new OrderReturnRequest
                {
                    BookingId = bookingId,
                    HotelId = Settings.Default.hotelId,
                    ReturnSum = sum ?? order.FullSum,
                    ReturnDate = DateTime.Now,
                    OrderNumber = order.Id,
                    Reason = reason,
                    Currency = currency
                };
                // The operation is attached before the call so that the catch can mark it as
                // failed.
                data.Operation = new EldafenOperation
                {
                    MethodType = CallaZa.MethodType.Return,
                    Request = JsonConvert.SerializeObject(request)
                };
                _client.OrderReturn(request);
            }
            catch (Exception)
            {
                data.Operation.Status = Status.Error;
                throw;
            }
        }

        /// <summary>
        /// Same return flow for a past order, with the booking id supplied by the caller. Callers
        /// must pass a sum, since it is read through Value. No room number is recorded.
        /// </summary>
        public static void CancelAndReturnPastOrder(PastOrder order, string bookingId, decimal? sum = null, string reason = "Причина")
        {
            if (!Settings.Default.integrationActive)
                return;
            EldafenData data = Storage.GetData(order.OrderId, x => x.Operation?.MethodType == CallaZa.MethodType.Return);

            try
            {
                if (data == null)
                {
                    data = new EldafenData
                    {
                        BookingId = bookingId,
                        OrderId = order.OrderId
                    };
                    Storage.AddData(data);
                }
                PluginContext.Log.Info(JsonConvert.SerializeObject(order, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                OrderReturnRequest request = new OrderReturnRequest
                {
                    BookingId = bookingId,
                    HotelId = Settings.Default.hotelId,
                    ReturnSum = sum.Value,
                    ReturnDate = DateTime.Now,
                    OrderNumber = order.OrderId,
                    Reason = reason,
                    Currency = currency
                };
                data.Operation = new EldafenOperation
                {
                    MethodType = CallaZa.MethodType.Return,
                    Request = JsonConvert.SerializeObject(request)
                };
                _client.OrderReturn(request);
            }
            catch (Exception)
            {
                data.Operation.Status = Status.Error;
                throw;
            }
        }

        /// <summary>
        /// Sends a status ping at session opening when integration is on.
        /// </summary>
        private void CafeSessionOpening((IReceiptPrinter, IViewManager) tuple)
        {
            PluginContext.Log.Info($"Статус синхронизации: {Settings.Default.integrationActive}");
            if (!Settings.Default.integrationActive)
                return;
            PluginContext.Log.Info("NotifyAliveStatus");
            _client?.SendStatus();
        }

        /// <summary>
        /// Runs on a thread-pool thread at each timer period.
        /// </summary>
        private void StateCallback(object state)
        {
            PluginContext.Log.Info("state_callback");
            PluginContext.Log.Info($"Статус синхронизации: {Settings.Default.integrationActive}");
            try
            {
                if (Settings.Default.integrationActive)
                    _client.SendStatus();
            }
            catch (Exception e)
            {
                // An exception left on the timer's thread would end the host's process.
                PluginContext.Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// Subscriptions are ended before the timer and dispatcher, so no notification handler runs
        /// after its resources are released.
        /// </summary>
        public void Dispose()
        {
            while (subscriptions.Any())
                subscriptions.Pop().Dispose();
            timer.Dispose();
            ShutdownUiDispatcher();
        }

        /// <summary>
        /// The request is kept as serialized JSON on the storage record.
        /// </summary>
        public class EldafenOperation
        {
            public MethodType MethodType { get; set; }

            public string Request { get; set; }

            public Status Status { get; set; }
        }

        /// <summary>
        /// Success is the default value, so an operation counts as successful unless a failed call
        /// marks it Error.
        /// </summary>
        public enum Status
        {
            Success,
            Error
        }

        public enum MethodType
        {
            Pay,
            Return
        }

        /// <summary>
        /// isPaid picks the Account status, and otherwise RoomSurcharge. A pay record is reused or
        /// created. Storage is saved in the finally block whether the send succeeds or not.
        /// </summary>
        public static void SendOrder(IOrder order, string bookingId, bool isPaid = false)
        {
            var data = Storage.GetData(
                order.Id,
                x => x.Operation?.MethodType == CallaZa.MethodType.Pay);

            try
            {
                string roomNumber = GetUserName(order.Payments, PluginContext.Operations);
                if (data == null)
                {
                    data = new EldafenData
                    {
                        BookingId = bookingId,
                        OrderId = order.Id,
                        RoomNumber = roomNumber
                    };

                    Storage.AddData(data);
                }

                // The total is the order's result sum, while the items below carry their own
                // prices.
                CloseOrderRequest request = new CloseOrderRequest()
                {
                    OrderNumber = order.Id,
                    Items = GetOrderItems(order.Items),
                    RoomNumber = roomNumber,
                    BookingId = bookingId,
                    TotalSum = order.ResultSum,
                    Currency = currency,
                    Status = isPaid ? Enums.OrderStatus.Account : Enums.OrderStatus.RoomSurcharge,
                    OrderDate = order.OpenTime
                };
                data.Operation = new EldafenOperation
                {
                    MethodType = CallaZa.MethodType.Pay,
                    Request = JsonConvert.SerializeObject(request)
                };
                _client.SendOrder(request);
            }
            catch (Exception)
            {
                data.Operation.Status = Status.Error;
                throw;
            }
            finally
            {
                Storage.Save();
            }
        }

        /// <summary>
        /// Products come first, with their unit price and amount. Service items follow, with their
        /// result sum as the price and no quantity.
        /// </summary>
        private static ProductItem[] GetOrderItems(IReadOnlyList<IOrderRootItem> items)
        {
            return items.OfType<IOrderProductItem>().Select(i => new ProductItem
            {
                Price = i.Price,
                ProductName = i.Product.Name,
                Quantity = i.Amount
            }).Concat(items.OfType<IOrderServiceItem>().Select(i => new ProductItem
            {
                Price = i.ResultSum,
                ProductName = i.Service.Name,
            })).ToArray();
        }

        public static BookingInfoResponse GetBookingInfo(string roomNumber, bool isCancel = false)
        {
            PluginContext.Log.Info("GetBookingInfo для " + roomNumber);
            return _client.GetBookingInfo(roomNumber);
        }

        /// <summary>
        /// Returns a past order using the CashlessTD external data. If that data is missing but the
        /// order has a credit payment, it throws PaymentActionFailedException. If both are missing,
        /// it returns without doing anything.
        /// </summary>
        internal static void ReturnPastOrder(Guid orderId, decimal sum, string reason)
        {
            PluginContext.Log.Info("PastOrderStorned");
            if (stornedOrders.Contains(orderId))
                return;
            var order = PluginContext.Operations.GetPastOrder(orderId);
            var externalData = order.PublicExternalData.ContainsKey("CashlessTD") ? order.PublicExternalData["CashlessTD"] : null;
            if (externalData == null)
            {
                if (order.Payments.Any(x => x.PaymentType.Id == CreditPaymentType.Id))
                    throw new PaymentActionFailedException("ERROR", false);
            }
            if (externalData == null)
                return;
            PluginContext.Log.Info("Past order return\r\n" + externalData);
            var data = JsonConvert.DeserializeObject<EldafenExternalData>(externalData);
            CancelAndReturnPastOrder(order, data.BookingId, sum, reason);
            // The id is recorded only after the return call completes, so a failed return can be
            // tried again.
            stornedOrders.Add(orderId);
        }

        /// <summary>
        /// Screen notifications only update CurrentScreen; errors and completion are ignored.
        /// </summary>
        public void OnNext(IScreen value) => CurrentScreen = value;

        public void OnError(Exception error) { }

        public void OnCompleted() { }

        /// <summary>
        /// Used only when the host has no WPF Application. It starts an STA thread running a new
        /// Application and blocks until its Startup event fires, so Application.Current is set
        /// before the constructor goes on.
        /// </summary>
        private static void InitializeUiDispatcher()
        {
            if (Application.Current == null)
            {
                ownsUiDispatcher = true;
                using (ManualResetEvent uiThreadStartedSignal = new ManualResetEvent(false))
                {
                    Thread thread = new Thread(() =>
                    {
                        // Explicit shutdown keeps the application running after the guest dialog
                        // closes.
                        var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
                        StartupEventHandler startupHandler = null;
                        startupHandler = (s, e) =>
                        {
                            uiThreadStartedSignal.Set();
                            // The handler removes itself after signalling once.
                            app.Startup -= startupHandler;
                        };
                        app.Startup += startupHandler;
                        app.Run();
                    });

                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();

                    uiThreadStartedSignal.WaitOne();
                }
            }
        }

        private static void ShutdownUiDispatcher()
        {
            // The host's own application and dispatcher are left running.
            if (!ownsUiDispatcher)
                return;
            // Stops the plugin's own dispatcher and waits for its thread to end.
            Application.Current.Dispatcher.InvokeShutdown();
            Application.Current.Dispatcher.Thread.Join();
        }
    }
}
