using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Resto.Front.Api.CallaZa.Clients
{
    /// <summary>
    /// Puts the configured API key on every request in the X-Api-Key header.
    /// </summary>
    public class ApiKeyHandler : DelegatingHandler
    {
        private readonly string _apiKey;

        public ApiKeyHandler(string apiKey)
        {
            _apiKey = apiKey;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Add("X-Api-Key", _apiKey);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
