/*
 * Hooks the plugin into cash-register cheque operations, but only the before-cheque step does
 * work; every other hook is empty and the correction hook returns null. For a bill task that is a
 * cancellation or refund and has a card payment named like the credit payment type, it asks the
 * cashier for a return reason in a keyboard dialog. It then hands the reason to CallaZa: either as
 * a return of a past order with that payment's sum, or as a cancel-and-return of the current order
 * with the cheque's credit sum. Every path that does not throw returns null.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Resto.Front.Api;
using Resto.Front.Api.CallaZa;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Data.View;
using Resto.Front.Api.Devices;
using Resto.Front.Api.UI;


namespace Resto.Front.Api.CallaZa
{
    public class ChequeTaskProcessor : IChequeTaskProcessor
    {
        //Устанавливаем что плагин будет первичным
        public bool IsPrimary => true;

        public void AfterDoChequeAction(ChequeTask chequeTask, PostResult result, ICashRegisterInfo device, IOperationService operationService,
            IViewManager viewManager)
        {
        }

        public void AfterDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, PostResult result,
            ICashRegisterInfo device, IViewManager viewManager)
        {
        }

        public void AfterDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, PostResult result,
            ICashRegisterInfo device, IOperationService operationService,
            IViewManager viewManager)
        {
        }

        public void AfterOpenSession(ICashRegisterInfo device, PostResult result, IViewManager viewManager)
        {
        }

        public void AfterPayIn(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager)
        {
        }

        public void AfterPayOut(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager)
        {
        }

        public void AfterXReport(ICashRegisterInfo device, PostResult result, IViewManager viewManager)
        {
        }

        public void AfterZReport(ICashRegisterInfo device, PostResult result, IUser authUser, IViewManager viewManager)
        {
        }

        public BeforeDoChequeActionResult BeforeDoChequeAction(ChequeTask chequeTask, ICashRegisterInfo device, CashRegisterChequeExtensions chequeExtensions,
            IViewManager viewManager)
        {
            try
            {
                PluginContext.Log.Info(nameof(BeforeDoChequeAction));
                // Only bill tasks flagged as cancellation or refund go further; ordinary sales and
                // other task kinds skip straight to the null return.
                if (chequeTask is BillTask billTask && (billTask.IsCancellation || billTask.IsRefund))
                {
                    // Card payments on the cheque are matched to the credit payment type by name,
                    // not by id.
                    if (chequeTask.CardPayments.Any(p => p.Name == CallaZa.CreditPaymentType.Name))
                    {
                        var orderId = billTask.OrderId;
                        // The reason is asked for before the past-order check, so both return
                        // paths get it. If the dialog yields another result type, `as` gives null
                        // and a null reason is passed on.
                        var dialog = viewManager.ShowExtendedKeyboardDialog("Укажите причину возврата для отправки Eldafen ", "", true) as StringInputDialogResult;
                        // A past order id on the cheque extensions sends the return by that id and
                        // the first matching payment's sum, without looking up an order object.
                        if (chequeExtensions.PastOrderId.HasValue)
                        {
                            PluginContext.Log.Info(JsonConvert.SerializeObject(chequeTask));
                            var payment = chequeTask.CardPayments.FirstOrDefault(p => p.Name == CallaZa.CreditPaymentType.Name);
                            if (payment == null) return null;
                            CallaZa.ReturnPastOrder(chequeExtensions.PastOrderId.Value, payment.Sum, dialog?.Result);
                            return null;
                        }

                        // The current order is looked up from the bill task's order id, and its
                        // payments are matched to the credit type by id.
                        var order = PluginContext.Operations.GetOrderById(orderId);

                        if (order.Payments.Any(p => p.Type.Id == CallaZa.CreditPaymentType.Id))
                        {
                            PluginContext.Log.Info("Возврат оплат");
                            // The sum returned is the cheque's total credit sum, not one payment's
                            // sum.
                            CallaZa.CancelAndReturn(order, chequeTask.CreditSum, dialog?.Result);
                        }
                    }
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BeforeDoChequeActionResult BeforeDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, ICashRegisterInfo device,
            IViewManager viewManager)
        {
            return null;
        }

        public void BeforeOpenSession(ICashRegisterInfo device, IUser authUser, IViewManager viewManager)
        {
        }

        public void BeforePayIn(ICashRegisterInfo device, decimal sumToPayIn, bool isCloseSession, IUser cashier,
            IViewManager viewManager)
        {
        }

        public void BeforePayOut(ICashRegisterInfo device, decimal availableSum, ref decimal sumToPayOut, bool isCloseSession,
            IUser cashier, IViewManager viewManager)
        {
        }

        public void BeforeXReport(ICashRegisterInfo device, IUser authUser, IViewManager viewManager)
        {
        }

        public void BeforeZReport(ICashRegisterInfo device, decimal cashRest, IUser authUser, IViewManager viewManager)
        {
        }
    }
}
