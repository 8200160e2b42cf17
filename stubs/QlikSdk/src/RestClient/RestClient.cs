// Replacement for the Qlik Sense REST client (Qlik.Sense.RestClient), written from the product's call sites (not from the original library).
// Every call is an HttpClient request to the configured base URL + path; the As* methods only set up
// authentication (headers, cookies, client certificates, credentials). QRS calls carry an xrfkey.
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;

namespace Qlik.Sense.RestClient
{
    /// <summary>
    /// Sends every call as an HttpClient request to the base URL plus the endpoint, with any query
    /// from the base URL carried over, and returns the body as text or deserialises it with
    /// Newtonsoft.Json. A non-success status throws HttpRequestException with the status and body,
    /// unless GetHttpAsync or PostHttpAsync is called with throwOnFailure false. The As* methods
    /// set headers on the client, or cookies, certificates, credentials and the port on the shared
    /// RestConnection. RestConnection caches its HttpClient until Reset, which is also called when
    /// Timeout changes, so the next request builds a new handler. ConnectAsQmc and ConnectAsHub
    /// return clients that share that connection but take a copy of the headers at that moment,
    /// with the rule-context header added, so any As* call that sets a header has to come before
    /// them. The Sense client adds a random 16-character xrfkey to both the query and a header on
    /// each request; the cloud client sends none.
    /// </summary>
    public interface IRestClientGeneric
    {
        TimeSpan Timeout { get; set; }
        IRestClient ConnectAsQmc();
        IRestClient ConnectAsHub();
        string Get(string endpoint);
        Task<string> GetAsync(string endpoint);
        T Get<T>(string endpoint);
        Task<T> GetAsync<T>(string endpoint);
        Task<HttpResponseMessage> GetHttpAsync(string endpoint, bool throwOnFailure = true);
        Task<HttpResponseMessage> PostHttpAsync(string endpoint, string body, bool throwOnFailure = true);
        string Post(string endpoint, string body);
        string Post(string endpoint, byte[] body);
        T Post<T>(string endpoint, string body);
        string Delete(string endpoint);
        Task<string> DeleteAsync(string endpoint);
    }

    public interface IRestClient : IRestClientGeneric
    {
    }

    /// <summary>Connection state shared by a client and the clients made from it (ConnectAsQmc/ConnectAsHub).</summary>
    internal class RestConnection
    {
        private HttpClient _client;

        public Uri BaseUri { get; set; }
        public CookieContainer Cookies { get; } = new();
        public X509Certificate2Collection Certificates { get; set; }
        public bool CertificateValidation { get; set; } = true;
        public bool UseDefaultCredentials { get; set; }
        public ICredentials Credentials { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        public HttpClient Client
        {
            get
            {
                if (_client != null)
                {
                    return _client;
                }

                var handler = new HttpClientHandler
                {
                    CookieContainer = Cookies,
                    UseDefaultCredentials = UseDefaultCredentials,
                    Credentials = Credentials
                };
                if (Certificates != null)
                {
                    handler.ClientCertificates.AddRange(Certificates);
                }

                if (!CertificateValidation)
                {
                    handler.ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator;
                }

                return _client = new HttpClient(handler) { Timeout = Timeout };
            }
        }

        /// <summary>A change of authentication needs a new handler.</summary>
        public void Reset() => _client = null;
    }

    public abstract class RestClientGeneric : IRestClient
    {
        private static readonly char[] XrfChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".ToCharArray();

        internal RestConnection Connection { get; }

        internal Dictionary<string, string> Headers { get; }

        protected RestClientGeneric(string uri)
        {
            Connection = new RestConnection { BaseUri = new Uri(uri) };
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        internal RestClientGeneric(RestClientGeneric other, string ruleContext)
        {
            Connection = other.Connection;
            Headers = new Dictionary<string, string>(other.Headers, StringComparer.OrdinalIgnoreCase)
            {
                ["X-Qlik-Security-Rule-Context"] = ruleContext
            };
        }

        public Uri BaseUri => Connection.BaseUri;

        public TimeSpan Timeout
        {
            get => Connection.Timeout;
            set
            {
                Connection.Timeout = value;
                Connection.Reset();
            }
        }

        protected virtual bool UsesXrfKey => true;

        public abstract IRestClient ConnectAsQmc();

        public abstract IRestClient ConnectAsHub();

        private HttpRequestMessage Request(HttpMethod method, string endpoint, HttpContent content)
        {
            var url = BaseUri.GetLeftPart(UriPartial.Path).TrimEnd('/') + "/" + endpoint.TrimStart('/');
            var query = BaseUri.Query.TrimStart('?');
            var request = new HttpRequestMessage(method, url + (string.IsNullOrEmpty(query) ? string.Empty : (url.Contains('?') ? "&" : "?") + query)) { Content = content };
            if (UsesXrfKey)
            {
                var xrfKey = new string(Enumerable.Range(0, 16).Select(_ => XrfChars[Random.Shared.Next(XrfChars.Length)]).ToArray());
                var separator = request.RequestUri!.Query.Length > 0 ? "&" : "?";
                request.RequestUri = new Uri(request.RequestUri + separator + "xrfkey=" + xrfKey);
                request.Headers.Add("X-Qlik-Xrfkey", xrfKey);
            }

            foreach (var header in Headers)
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            return request;
        }

        private async Task<HttpResponseMessage> SendAsync(HttpMethod method, string endpoint, HttpContent content, bool throwOnFailure)
        {
            var response = await Connection.Client.SendAsync(Request(method, endpoint, content)).ConfigureAwait(false);
            if (throwOnFailure && !response.IsSuccessStatusCode)
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                throw new HttpRequestException($"{method} {endpoint} failed: {(int)response.StatusCode} {response.ReasonPhrase} {body}", null, response.StatusCode);
            }

            return response;
        }

        private async Task<string> SendForTextAsync(HttpMethod method, string endpoint, HttpContent content)
        {
            using var response = await SendAsync(method, endpoint, content, true).ConfigureAwait(false);
            return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }

        private static StringContent Json(string body) => new StringContent(body ?? string.Empty, Encoding.UTF8, "application/json");

        public string Get(string endpoint) => GetAsync(endpoint).GetAwaiter().GetResult();

        public Task<string> GetAsync(string endpoint) => SendForTextAsync(HttpMethod.Get, endpoint, null);

        public T Get<T>(string endpoint) => GetAsync<T>(endpoint).GetAwaiter().GetResult();

        public async Task<T> GetAsync<T>(string endpoint) => JsonConvert.DeserializeObject<T>(await GetAsync(endpoint).ConfigureAwait(false));

        public Task<HttpResponseMessage> GetHttpAsync(string endpoint, bool throwOnFailure = true) => SendAsync(HttpMethod.Get, endpoint, null, throwOnFailure);

        public Task<HttpResponseMessage> PostHttpAsync(string endpoint, string body, bool throwOnFailure = true) => SendAsync(HttpMethod.Post, endpoint, Json(body), throwOnFailure);

        public string Post(string endpoint, string body) => PostAsync(endpoint, body).GetAwaiter().GetResult();

        public string Post(string endpoint, byte[] body)
        {
            var content = new ByteArrayContent(body ?? Array.Empty<byte>());
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            return SendForTextAsync(HttpMethod.Post, endpoint, content).GetAwaiter().GetResult();
        }

        public T Post<T>(string endpoint, string body) => JsonConvert.DeserializeObject<T>(Post(endpoint, body));

        public Task<string> PostAsync(string endpoint, string body) => SendForTextAsync(HttpMethod.Post, endpoint, Json(body));

        public string Delete(string endpoint) => DeleteAsync(endpoint).GetAwaiter().GetResult();

        public Task<string> DeleteAsync(string endpoint) => SendForTextAsync(HttpMethod.Delete, endpoint, null);

        public Cookie GetCookie(string name) => Connection.Cookies.GetCookies(BaseUri).FirstOrDefault(c => c.Name == name);
    }

    /// <summary>Client-managed (QRS, proxy, engine REST) client.</summary>
    public class RestClient : RestClientGeneric
    {
        public RestClient(string uri) : base(uri)
        {
        }

        private RestClient(RestClient other, string ruleContext) : base(other, ruleContext)
        {
        }

        public override IRestClient ConnectAsQmc() => new RestClient(this, "qmc");

        public override IRestClient ConnectAsHub() => new RestClient(this, "hub");

        public void AsDirectConnection(string userDirectory, string userId, int port = 4242, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            Connection.BaseUri = new UriBuilder(BaseUri) { Port = port }.Uri;
            Connection.Certificates = certificateCollection;
            Connection.CertificateValidation = certificateValidation;
            Headers["X-Qlik-User"] = $"UserDirectory={userDirectory}; UserId={userId}";
            Connection.Reset();
        }

        public void AsNtlmUserViaProxy() => AsNtlmUserViaProxy(null);

        public void AsNtlmUserViaProxy(NetworkCredential credential)
        {
            Connection.UseDefaultCredentials = credential == null;
            Connection.Credentials = credential;
            Headers["User-Agent"] = "Windows";
            Connection.Reset();
        }

        public void AsExistingSessionViaProxy(string sessionId, string cookieName)
        {
            Connection.Cookies.Add(BaseUri, new Cookie(cookieName, sessionId));
        }

        public void AsStaticHeaderUserViaProxy(string userId, string headerName)
        {
            Headers[headerName] = userId;
        }

        public void AsAnonymousUserViaProxy()
        {
        }
    }

    /// <summary>Qlik Cloud client: bearer API key, no xrfkey.</summary>
    public class RestClientQcs : RestClientGeneric
    {
        public RestClientQcs(string uri) : base(uri)
        {
        }

        private RestClientQcs(RestClientQcs other, string ruleContext) : base(other, ruleContext)
        {
        }

        protected override bool UsesXrfKey => false;

        public override IRestClient ConnectAsQmc() => new RestClientQcs(this, "qmc");

        public override IRestClient ConnectAsHub() => new RestClientQcs(this, "hub");

        public void AsApiKey(string apiKey)
        {
            Headers["Authorization"] = "Bearer " + apiKey;
        }
    }
}
