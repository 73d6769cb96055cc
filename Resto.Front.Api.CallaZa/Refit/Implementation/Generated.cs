/*
 * Implements IPMSApi by forwarding each call to Refit's IRequestBuilder. Each method packs its
 * arguments into an object array and asks BuildRestResultFuncForMethod for the request function
 * matching the method name and a parameter-type list. It runs that function with the shared
 * HttpClient, casts the returned object to the method's task type and awaits it. The only state is
 * the client and builder taken by the constructor, plus static Type arrays. Every endpoint is
 * written twice, as a public method and as an explicit interface method, and the two differ only
 * in which type array they pass.
 */
using Resto.Front.Api.CallaZa;
using System.Threading.Tasks;
using System.Net.Http;
using Resto.Front.Api.CallaZa.Requests;
using Resto.Front.Api.CallaZa.Responses;

namespace Refit.Implementation
{
    /// <summary>
    /// ExcludeFromCodeCoverage, DebuggerNonUserCode and EditorBrowsable(Never) keep this class out
    /// of coverage reports, let the debugger step over it and hide it from editor completion.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::Resto.Front.Api.CallaZaRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal static class Generated
    {
        /// <summary>
        /// This is a private nested class, so only code inside Generated can name it directly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::Resto.Front.Api.CallaZaRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude = true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class RestoFrontApiCallaZaIPMSApi : global::Resto.Front.Api.CallaZa.IPMSApi
        {
            /// <inheritdoc />
            public HttpClient Client { get; }
            /// <summary>
            /// Set once in the constructor and never replaced. It turns a method name and parameter
            /// types into a callable request function.
            /// </summary>
            readonly IRequestBuilder requestBuilder;

            /// <inheritdoc />
            public RestoFrontApiCallaZaIPMSApi(HttpClient client, IRequestBuilder requestBuilder)
            {
                // Every request function receives this client, so its BaseAddress and handlers
                // apply to all calls.
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public async Task<ApiResponse<BookingInfoResponse>> GetBookingInfoAsync(string roomNumber, string hotelId)
            {
                // The argument order must match the interface parameters, roomNumber then hotelId,
                // which fill the query placeholders.
                var arguments = new object[] { roomNumber, hotelId };
                // The name and ______typeParameters, which lists two strings, identify the
                // interface method. The builder is asked again on every call.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetBookingInfoAsync", ______typeParameters);
                // The function returns object, so the cast must name the method's exact task type
                // or it throws InvalidCastException.
                var ______task = (Task<ApiResponse<BookingInfoResponse>>)______func(Client, arguments);
                // ConfigureAwait(false) resumes without the captured synchronization context, so a
                // caller that blocks on this task from a single-threaded context does not deadlock
                // on the continuation.
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            public async Task<ApiResponse<object>> SendOrderAsync(CloseOrderRequest request)
            {
                // The one argument is the order, which the Body attribute sends as the JSON body.
                var arguments = new object[] { request };
                // ______typeParameters0 holds CloseOrderRequest, the sole parameter type of
                // SendOrderAsync.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SendOrderAsync", ______typeParameters0);
                var ______task = (Task<ApiResponse<object>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            public async Task<ApiResponse<object>> GetPluginStatusAsync(string hotelId)
            {
                // hotelId is appended as a query parameter because of the Query attribute.
                var arguments = new object[] { hotelId };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetPluginStatusAsync", ______typeParameters1);
                var ______task = (Task<ApiResponse<object>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            public async Task<ApiResponse<SyncStatusResponse>> SyncRoomsAsync(SyncStatusRequest request)
            {
                var arguments = new object[] { request };
                // ______typeParameters2 holds SyncStatusRequest, matching the one parameter of
                // SyncRoomsAsync.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SyncRoomsAsync", ______typeParameters2);
                var ______task = (Task<ApiResponse<SyncStatusResponse>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            public async Task<ApiResponse<OrderReturnResponse>> OrderReturnAsync(OrderReturnRequest request)
            {
                var arguments = new object[] { request };
                // ______typeParameters3 holds the OrderReturnRequest type used for the method
                // lookup.
                var ______func = requestBuilder.BuildRestResultFuncForMethod("OrderReturnAsync", ______typeParameters3);
                var ______task = (Task<ApiResponse<OrderReturnResponse>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            async Task<ApiResponse<global::Resto.Front.Api.CallaZa.Responses.BookingInfoResponse>> global::Resto.Front.Api.CallaZa.IPMSApi.GetBookingInfoAsync(string roomNumber, string hotelId)
            {
                // Explicit interface implementation: calls made through an IPMSApi reference run
                // this body rather than the public method. It passes ______typeParameters4, which
                // holds the same two string types.
                var arguments = new object[] { roomNumber, hotelId };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetBookingInfoAsync", ______typeParameters4);
                var ______task = (Task<ApiResponse<global::Resto.Front.Api.CallaZa.Responses.BookingInfoResponse>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            async Task<ApiResponse<object>> global::Resto.Front.Api.CallaZa.IPMSApi.SendOrderAsync(global::Resto.Front.Api.CallaZa.Requests.CloseOrderRequest request)
            {
                // Same as the public SendOrderAsync, but with ______typeParameters5.
                var arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SendOrderAsync", ______typeParameters5);
                var ______task = (Task<ApiResponse<object>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            async Task<ApiResponse<object>> global::Resto.Front.Api.CallaZa.IPMSApi.GetPluginStatusAsync(string hotelId)
            {
                // Same as the public GetPluginStatusAsync, but with ______typeParameters6.
                var arguments = new object[] { hotelId };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetPluginStatusAsync", ______typeParameters6);
                var ______task = (Task<ApiResponse<object>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            async Task<ApiResponse<global::Resto.Front.Api.CallaZa.Responses.SyncStatusResponse>> global::Resto.Front.Api.CallaZa.IPMSApi.SyncRoomsAsync(global::Resto.Front.Api.CallaZa.Requests.SyncStatusRequest request)
            {
                // Same as the public SyncRoomsAsync, but with ______typeParameters7.
                var arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SyncRoomsAsync", ______typeParameters7);
                var ______task = (Task<ApiResponse<global::Resto.Front.Api.CallaZa.Responses.SyncStatusResponse>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <inheritdoc />
            async Task<ApiResponse<global::Resto.Front.Api.CallaZa.OrderReturnResponse>> global::Resto.Front.Api.CallaZa.IPMSApi.OrderReturnAsync(global::Resto.Front.Api.CallaZa.OrderReturnRequest request)
            {
                // Same as the public OrderReturnAsync, but with ______typeParameters8.
                var arguments = new object[] { request };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("OrderReturnAsync", ______typeParameters8);
                var ______task = (Task<ApiResponse<global::Resto.Front.Api.CallaZa.OrderReturnResponse>>)______func(Client, arguments);
                var result = await ______task.ConfigureAwait(false);
                return result;
            }

            /// <summary>
            /// These arrays are static, so each is built once and shared by all instances.
            /// ______typeParameters and 0 to 3 serve the public methods, and 4 to 8 serve the
            /// explicit ones in the same order. Each pair, such as 0 and 5, therefore lists equal
            /// types.
            /// </summary>
            private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(string), typeof(string) };
            private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::Resto.Front.Api.CallaZa.Requests.CloseOrderRequest) };
            private static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(string) };
            private static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::Resto.Front.Api.CallaZa.Requests.SyncStatusRequest) };
            private static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::Resto.Front.Api.CallaZa.OrderReturnRequest) };
            private static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(string), typeof(string) };
            private static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::Resto.Front.Api.CallaZa.Requests.CloseOrderRequest) };
            private static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(string) };
            private static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::Resto.Front.Api.CallaZa.Requests.SyncStatusRequest) };
            private static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::Resto.Front.Api.CallaZa.OrderReturnRequest) };
        }
    }
}
