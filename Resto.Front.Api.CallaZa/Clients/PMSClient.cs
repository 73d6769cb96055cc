/*
 * Calls the PMS HTTP API through a Refit IPMSApi proxy and turns each call into a blocking method.
 * The constructor puts an ApiKeyHandler in front of a plain HttpClientHandler, applies an optional
 * numeric port to the base URL, and has Newtonsoft drop null properties and write enums as
 * strings. Every public method sends its request through ExecuteWithRetry and then blocks with
 * GetAwaiter().GetResult(). Except in SendStatus, HTTP failures that remain after the retries are
 * logged and raised as OperationCanceledException, while connection failures are rethrown
 * unchanged.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Polly;
using Refit;
using Resto.Front.Api.CallaZa.Enums;
using Resto.Front.Api.CallaZa.Properties;
using Resto.Front.Api.CallaZa.Requests;
using Resto.Front.Api.CallaZa.Responses;

namespace Resto.Front.Api.CallaZa.Clients
{
    public class PMSClient
    {
         
        /// <summary>
        /// Built once in the constructor; every call shares its HttpClient, handler and serializer
        /// settings.
        /// </summary>
        private readonly IPMSApi _api;


        public PMSClient(string baseUrl, string port, string apiKey)
        {
            var authHandler = new ApiKeyHandler(apiKey)
            {
                InnerHandler = new HttpClientHandler(),
                
            };
            var builder = new UriBuilder(baseUrl);
            // Установка порта
            if (!String.IsNullOrWhiteSpace(port))
            {
                if (int.TryParse(port, out var result))
                {
                    builder.Port = result;
                }
                else
                {
                    PluginContext.Log.Error("Не удалось определить порт: " + port);
                }
            }

            var client = new HttpClient(authHandler)
            {
                BaseAddress = builder.Uri,              
            };

            // NullValueHandling.Ignore leaves null properties out of request bodies.
            // StringEnumConverter writes enums as their names or their EnumMember strings.
            var settings = new RefitSettings
            {
                ContentSerializer = new NewtonsoftJsonContentSerializer(
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        Converters = {new StringEnumConverter()},
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    }
                ),
                // A transport failure is thrown as it is (HttpRequestException), as the catch
                // blocks below expect, instead of being captured into the response.
                TransportExceptionFactory = (request, exception, token) => exception
            };

            
            
            _api = RestService.For<IPMSApi>(client, settings);
        }

        public BookingInfoResponse GetBookingInfo(string roomNumber)
        {
            PluginContext.Log.Info("GetGuestStatus " + roomNumber);
            try
            {
                // Blocks on the retried lookup. The hotelId comes from Settings.Default, not from
                // the caller.
                var response = ExecuteWithRetry(() => _api.GetBookingInfoAsync(roomNumber, Settings.Default.hotelId)).GetAwaiter().GetResult();
                PluginContext.Log.Info(JsonConvert.SerializeObject(response.Content));
                // This check is reached only after the retries are used up. The
                // OperationCanceledException thrown here is not caught by the handlers below, so
                // it reaches the caller as is. A 404 gets the room-not-found message, and any
                // other status gets a general one.
                if (!response.IsSuccessStatusCode)
                {
                    PluginContext.Log.Error($"Ошибка получения статуса гостя: {response.Error}");
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new OperationCanceledException($"Указанный номер проживания не найден в Eldafen PMS");   
                    }
                    throw new OperationCanceledException($"Произошла ошибка при получении статуса гостя");
                }
                return response.Content;
            }
            catch (HttpRequestException ex) when (ex.InnerException is System.Net.Sockets.SocketException ||
                                                  ex.InnerException is WebException)
            {
                // Only HttpRequestExceptions with a socket or WebException cause are logged here;
                // any other HttpRequestException passes on without this log.
                PluginContext.Log.Error($"Не удалось соединиться с сервером: {ex}");
                throw;
            }
            catch (ApiException ex)
            {
                PluginContext.Log.Error($"Ошибка получения статуса гостя: {ex.Content}");
                throw new OperationCanceledException($"Указанный номер проживания не найден в Eldafen PMS");
            }
        }


        /// <summary>
        /// Posts the order once per attempt, so a retried order is sent again with the same body.
        /// </summary>
        public void SendOrder(CloseOrderRequest request)
        {
            PluginContext.Log.Info("SendOrder " + request.OrderNumber);
            PluginContext.Log.Info("request " + JsonConvert.SerializeObject(request));
            try
            {
                var response = ExecuteWithRetry(() => _api.SendOrderAsync(request)).GetAwaiter().GetResult();
                PluginContext.Log.Info(JsonConvert.SerializeObject(response.Content));
                if (!response.IsSuccessStatusCode)
                {
                    
                    // The message is the server's error text from GetError, so the caller sees
                    // what the PMS reported.
                    throw new OperationCanceledException(GetError(response).Error);   
                }
                PluginContext.Log.Info($"Заказ №{request.OrderNumber} передан в Eldafen PMS");
            }
            catch (HttpRequestException ex) when  (ex.InnerException is System.Net.Sockets.SocketException)
            {
                // Unlike GetBookingInfo, only a SocketException cause is matched here, so
                // WebException causes pass on unlogged.
                PluginContext.Log.Error($"Нет интернета!: {ex}");
                throw;
            }
            catch (ApiException ex)
            {
                PluginContext.Log.Error("Ошибка отправке заказа: " + ex.Content);
                throw new OperationCanceledException($"Ошибка отправке заказа в Eldafen PMS");
            }
        }

        /// <summary>
        /// Logs an HTTP error status but never throws for it. Connection failures and other
        /// exceptions still propagate.
        /// </summary>
        public void SendStatus()
        {
            try
            {
                PluginContext.Log.Info("SendStatus");
                
                var response = ExecuteWithRetry(() => _api.GetPluginStatusAsync(Settings.Default.hotelId)).GetAwaiter().GetResult();
             
                if (!response.IsSuccessStatusCode)
                {
                    var error = GetError(response);
                    PluginContext.Log.Error("response " + error.Error);
                }
                else
                {
                    PluginContext.Log.Info("response " + JsonConvert.SerializeObject(response.Content));
                }
            }
            catch (HttpRequestException ex) when  (ex.InnerException is System.Net.Sockets.SocketException)
            {
                PluginContext.Log.Error($"Нет интернета!: {ex}");
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Reads the ApiException body as JSON. A body {"error":"x"} gives Error "x", because
        /// Newtonsoft matches names case-insensitively, while {"message":"x"} gives Error null.
        /// Text that is not JSON throws, and the catch puts the raw body in Error.
        /// </summary>
        private ErrorResponse GetError(ApiResponse<object> response)
        {
            try
            {
                // A JSON null body deserializes to null, so the ?? fallback stores the raw body
                // instead.
                return JsonConvert.DeserializeObject<ErrorResponse>((response.Error as ApiException)?.Content)
                       ?? new ErrorResponse()
                       {
                           Error = (response.Error as ApiException)?.Content
                       };
            }
            catch (Exception)
            {
                return new ErrorResponse()
                {
                    Error = (response.Error as ApiException)?.Content
                };
            }
        }

        /// <summary>
        /// Returns the PMS answer only when the status is success and the body's Status is not
        /// Error.
        /// </summary>
        public OrderReturnResponse OrderReturn(OrderReturnRequest request)
        {
            PluginContext.Log.Info("OrderReturn " + request.OrderNumber);
            PluginContext.Log.Info("request " + JsonConvert.SerializeObject(request));
            try
            {
                var response = ExecuteWithRetry(() => _api.OrderReturnAsync(request)).GetAwaiter().GetResult();
               
                PluginContext.Log.Info(JsonConvert.SerializeObject(response.Content));
                
                // The || stops at a failed status, so Content is read only after a success. A 200
                // with Status Error is not retried, because the policy looks at the status code
                // only.
                if (!response.IsSuccessStatusCode || response.Content.Status == ReturnStatus.Error)
                {
                    PluginContext.Log.Error($"Ошибка отправки запроса на возврат заказа: {response.Error}");
                    throw new OperationCanceledException($"Ошибка отправки запроса на возврат заказа");
                }

                return response.Content;
            }
            catch (HttpRequestException ex) when  (ex.InnerException is System.Net.Sockets.SocketException)
            {
                PluginContext.Log.Error($"Нет интернета!: {ex}");
                throw;
            }
            catch (ApiException ex)
            {
                PluginContext.Log.Error($"Ошибка возврата заказа: " + ex.Content);
                throw new OperationCanceledException($"Произошла ошибка при возврате заказа");
            }
        }

        /// <summary>
        /// Shape of a PMS error body. GetError fills Error even when the body is not JSON.
        /// </summary>
        public class ErrorResponse
        {
            public string Error { get; set; }
        }
        
        /// <summary>
        /// Builds a new Polly policy on each call. The first attempt runs, followed by up to
        /// retryDelayCount retries, each after retryDelaySeconds. With a count of 3 and 2 seconds,
        /// that is at most four calls and 6 s of waiting. The last response is returned even if it
        /// is still failing. Thrown exceptions are not handled by the policy, so they end the loop
        /// at once.
        /// </summary>
        public async Task<ApiResponse<T>> ExecuteWithRetry<T>(Func<Task<ApiResponse<T>>> action)
        {
            var retryPolicy = Policy
                .HandleResult<ApiResponse<T>>(r => !r.IsSuccessStatusCode)
                .WaitAndRetryAsync(Settings.Default.retryDelayCount, attempt =>
                    TimeSpan.FromSeconds(Settings.Default.retryDelaySeconds), (response, timeSpan, retryCount, context) =>
                {
                    PluginContext.Log.Warn($"Попытка #{retryCount}: HTTP {(int)response.Result.StatusCode}");
                });

            return await retryPolicy.ExecuteAsync(action);
        }
    }
}
