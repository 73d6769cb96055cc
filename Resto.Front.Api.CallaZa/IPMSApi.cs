/*
 * Endpoint contract that Refit turns into HTTP calls from each method's attributes. IStorageItem
 * separately requires a settable OrderId.
 */
using System;
using System.Threading.Tasks;
using Refit;
using Resto.Front.Api.CallaZa.Requests;
using Resto.Front.Api.CallaZa.Responses;

namespace Resto.Front.Api.CallaZa
{
    public interface IPMSApi
    {
        /// <summary>
        /// Both arguments fill the query placeholders, so room 101 and hotel h1 give
        /// /roomStatus?roomNumber=101&amp;hotelId=h1.
        /// </summary>
        [Get("/roomStatus?roomNumber={roomNumber}&hotelId={hotelId}")]
        Task<ApiResponse<BookingInfoResponse>> GetBookingInfoAsync(string roomNumber, string hotelId);

        [Post("/order")]
        Task<ApiResponse<object>> SendOrderAsync([Body] CloseOrderRequest request);

        /// <summary>
        /// The Query attribute sends hotelId as ?hotelId=...
        /// </summary>
        [Get("/pluginStatus")]
        Task<ApiResponse<object>> GetPluginStatusAsync([Query] string hotelId);

        [Post("/rooms/sync")]
        Task<ApiResponse<SyncStatusResponse>> SyncRoomsAsync([Body] SyncStatusRequest request);
        
        [Post("/orderReturn")]
        Task<ApiResponse<OrderReturnResponse>> OrderReturnAsync([Body] OrderReturnRequest request);
    }
    public interface IStorageItem
    {
        Guid OrderId{ get; set; }    
    }
}
