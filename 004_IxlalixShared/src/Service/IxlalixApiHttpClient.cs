/*
 * Holds an injected HttpClient and exposes it unchanged through a read-only property.
 */
using System.Net.Http;

namespace Ixlalix.Shared.Service
{
    public class IxlalixApiHttpClient(HttpClient httpClient)
    {
        public HttpClient HttpClient { get; } = httpClient;
    }
}
