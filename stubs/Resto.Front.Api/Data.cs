// Stand-in of the POS host's plug-in API (Resto.Front.Api): the data types the CallaZa plug-in
// reads, as plain interfaces and classes.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Payments;

namespace Resto.Front.Api.Attributes
{
    /// <summary>The licence module the host checks before it loads the plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId) => ModuleId = moduleId;

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api.Exceptions
{
    public class PaymentActionFailedException : Exception
    {
        public PaymentActionFailedException(string message, bool canRetry) : base(message) => CanRetry = canRetry;

        public bool CanRetry { get; }
    }
}

namespace Resto.Front.Api.Data.Common
{
    public class ExternalDataItem
    {
        public ExternalDataItem(string value, bool isPublic)
        {
            Value = value;
            IsPublic = isPublic;
        }

        public string Value { get; }
        public bool IsPublic { get; }
    }
}

namespace Resto.Front.Api.Data.Security
{
    public interface IUser
    {
        Guid Id { get; }
        string Name { get; }
    }
}

namespace Resto.Front.Api.Data.Organization
{
    public class Restaurant
    {
        public Currency Currency { get; set; }
    }

    public class Currency
    {
        public string IsoName { get; set; }
    }

    public class RestaurantSection
    {
        public bool FiscalChequeBeforePaymentEnabled { get; set; }
    }

    public class Table
    {
        public RestaurantSection RestaurantSection { get; set; }
    }
}

namespace Resto.Front.Api.Data.Payments
{
    /// <summary>
    /// Only the credit kind is declared here, unlike the host's enum, which also has other kinds
    /// such as cash and card, so no payment type of another kind can be built with this stub.
    /// </summary>
    public enum PaymentTypeKind
    {
        /// <summary>Credit to a counteragent: the kind of the room-charge payment type.</summary>
        Credit = 3
    }

    public interface IPaymentType
    {
        Guid Id { get; }
        string Name { get; }
        PaymentTypeKind Kind { get; }
        bool PrintCheque { get; }
    }

    public interface IPaymentItem
    {
        IPaymentType Type { get; }
        decimal Sum { get; }
        PaymentItemAdditionalData AdditionalData { get; }
    }

    public abstract class PaymentItemAdditionalData
    {
    }

    /// <summary>Names the counteragent user that a credit payment is charged to.</summary>
    public class CreditPaymentItemAdditionalData : PaymentItemAdditionalData
    {
        public Guid CounteragentUserId { get; set; }
    }
}

namespace Resto.Front.Api.Data.Orders
{
    using Resto.Front.Api.Data.Organization;

    public enum OrderStatus
    {
        New,
        Bill,
        Closed
    }

    public interface IOrder
    {
        Guid Id { get; }
        OrderStatus Status { get; }
        DateTime OpenTime { get; }
        bool IsFastFoodOrder { get; }
        bool IsFiscalizedBeforePayment { get; }
        decimal FullSum { get; }
        decimal ResultSum { get; }
        IReadOnlyList<Table> Tables { get; }
        IReadOnlyList<IOrderRootItem> Items { get; }
        IReadOnlyList<IPaymentItem> Payments { get; }
    }

    public interface IOrderRootItem
    {
    }

    public interface IOrderProductItem : IOrderRootItem
    {
        Product Product { get; }
        decimal Price { get; }
        decimal Amount { get; }
    }

    public interface IOrderServiceItem : IOrderRootItem
    {
        Product Service { get; }
        decimal ResultSum { get; }
    }

    public class Product
    {
        public string Name { get; set; }
    }

    /// <summary>A closed order as the host keeps it after payment.</summary>
    public class PastOrder
    {
        public Guid OrderId { get; set; }
        public IReadOnlyList<PastPaymentItem> Payments { get; set; }
        public IReadOnlyDictionary<string, string> PublicExternalData { get; set; }
    }

    public class PastPaymentItem
    {
        public IPaymentType PaymentType { get; set; }
    }
}

namespace Resto.Front.Api.Data.Screens
{
    public interface IScreen { }
    public interface IOrderEditScreen : IScreen { }
    public interface IOrderPayScreen : IScreen { }
    public interface ISectionSchemaScreen : IScreen { }
    public interface IOrdersByTablesScreen : IScreen { }
}

namespace Resto.Front.Api.Data.View
{
    public interface IInputDialogResult
    {
    }

    public class StringInputDialogResult : IInputDialogResult
    {
        public StringInputDialogResult(string result) => Result = result;

        public string Result { get; }
    }
}

namespace Resto.Front.Api.UI
{
    using Resto.Front.Api.Data.View;

    public interface IViewManager
    {
        IInputDialogResult ShowExtendedKeyboardDialog(string title, string initialText, bool multiline);
    }
}
