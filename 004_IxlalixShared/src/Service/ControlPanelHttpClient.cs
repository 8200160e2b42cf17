/*
 * Wraps one HttpClient with a fixed base address and a bearer authorization header set in the
 * constructor.
 */
using System.Net.Http.Headers;
using Ixlalix.Shared.Protection;


namespace Ixlalix.Shared.Service
{
    // used for requests to REST service to avoid GC issues
    public class ControlPanelHttpClient
    {
        public HttpClient HttpClient { get; }

        public ControlPanelHttpClient(Uri baseaddress)
        {

            var handler = new HttpClientHandler();

            HttpClient = new HttpClient(handler)
            {
                BaseAddress = baseaddress,
            };

            // The token is generated once here, so every request from this instance sends the same
            // value.
            HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ApiProtection.GenerateInternalToken());
        }
    }
}
