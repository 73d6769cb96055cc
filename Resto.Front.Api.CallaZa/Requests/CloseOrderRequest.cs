/*
 * JSON body for closing an order: order id, room and booking, line items, total, currency, status
 * and date, with camel-case names set by attribute. Each ProductItem holds a name, quantity and
 * price. Nothing in these types ties TotalSum to the items; it is sent as given.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Resto.Front.Api.CallaZa.Enums;
using System;

namespace Resto.Front.Api.CallaZa.Requests
{
    public class ProductItem
    {
        [JsonProperty("productName")]
        public string ProductName { get; set; }
        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }
        [JsonProperty("price")]
        public decimal Price { get; set; }
    }

    public class CloseOrderRequest : BasePostRequest
    {
        [JsonProperty("orderNumber")]
        public Guid OrderNumber { get; set; }
        [JsonProperty("roomNumber")]
        public string RoomNumber { get; set; }
        [JsonProperty("bookingId")]
        public string BookingId { get; set; }
        [JsonProperty("items")]
        public ProductItem[] Items { get; set; }
        [JsonProperty("totalSum")]
        public decimal TotalSum { get; set; }
        [JsonProperty("currency")]
        public string Currency { get; set; }
        /// <summary>
        /// Status is written as the enum member's name, not its number.
        /// </summary>
        [JsonProperty("status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderStatus Status { get; set; }
        [JsonProperty("orderDate")]
        public DateTime OrderDate { get; set; }
    }
}
