/*
 * Wraps one HttpClient in typed JSON calls for GET, POST, PUT, DELETE and PATCH, so callers get
 * deserialized objects, a BaseResponse wrapper or the raw HttpResponseMessage. Most typed methods
 * send the request, throw ApplicationException on a null response or (for Get, Post and
 * Patch<T,U>) a non-2xx status, and then pass the response to the private Deserialize helper.
 * GetResponse and PostResponse do not throw on a failing status; they report it inside a
 * BaseResponse. The raw-response methods return whatever the client gave back without checking it.
 */
using Ixlalix.Shared.Dto.Responses;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Ixlalix.Shared.Service
{
    public class SharedHttpService : IHttpService
    {
        /// <summary>
        /// The one client behind every call, so a BaseAddress or default headers set on it apply to
        /// all requests this service makes.
        /// </summary>
        private readonly HttpClient _httpClient;

        public SharedHttpService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Reads the wrapper's HttpClient property right away; a null wrapper throws
        /// NullReferenceException here.
        /// </summary>
        public SharedHttpService(SharedHttpClient sharedHttpClient)
        {
            _httpClient = sharedHttpClient.HttpClient;
        }

        public SharedHttpService(ControlPanelHttpClient sharedHttpClient)
        {
            _httpClient = sharedHttpClient.HttpClient;
        }
        /// <summary>
        /// Returns the same instance, so changes made through it affect every later call on this
        /// service.
        /// </summary>
        public HttpClient GetHttpClient()
        {
            return _httpClient;
        }

        /// <summary>
        /// A non-2xx status throws with code, reason and url, such as "404 Not Found response from
        /// items/3". A 2xx response with an empty body returns null.
        /// </summary>
        public async Task<T> Get<T>(string url) where T : class
        {
            HttpResponseMessage response = await _httpClient.GetAsync(url);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
            if (response.IsSuccessStatusCode == false)
            {
                throw new ApplicationException($"{(int)response.StatusCode} {response.ReasonPhrase} response from {url}");
            }
            return await Deserialize<T>(response);
        }

        /// <summary>
        /// Runs the same checks as Get but returns the response without reading it, leaving the
        /// body and its disposal to the caller.
        /// </summary>
        public async Task<HttpResponseMessage> GetHttpResponse(string url)
        {
            HttpResponseMessage response = await _httpClient.GetAsync(url);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
            if (response.IsSuccessStatusCode == false)
            {
                throw new ApplicationException($"{(int)response.StatusCode} {response.ReasonPhrase} response from {url}");
            }
            return response;
        }

        public async Task<BaseResponse<T>> GetResponse<T>(string url)
        {
            return await GetResponseEx<T>(url, 0);
        }

        private async Task<BaseResponse<T>> GetResponseEx<T>(string url, int redirectCounter)
        {
            // Counting starts at 0 and each followed 301 adds one. Fetches happen at counters 0
            // through 10, so at most ten redirects are followed, and an eleventh 301 throws.
            if (redirectCounter > 10)
            {
                throw new ApplicationException("Max redirections exceeded from " + url);
            }
            HttpResponseMessage response = await _httpClient.GetAsync(url);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
            // Only 301 Moved is followed; 302, 307 and other statuses fall through to the
            // reason-phrase result.
            if (response.StatusCode == System.Net.HttpStatusCode.Moved)
            {
                string redirectUrl = response.Headers.Location.ToString();
                return await GetResponseEx<T>(redirectUrl, ++redirectCounter);
            }

            // Only an exact 200 counts as success here, so a 201 or 204 goes to the reason-phrase
            // branch.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return new BaseResponse<T> (Deserialize<T>(response).Result);
            }

            return new BaseResponse<T>(response.ReasonPhrase);
        }

        public async Task<T> Post<T>(string url, T data) where T : class
        {
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync(url, data);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
            if (response.IsSuccessStatusCode == false)
            {
                throw new ApplicationException($"{(int)response.StatusCode} {response.ReasonPhrase} response from {url}");
            }
            return await Deserialize<T>(response);
        }

        /// <summary>
        /// ConfigureAwait(false) applies only to the send, so the later Deserialize await captures
        /// the context as usual.
        /// </summary>
        public async Task<U> Post<T,U>(string url, T data) where T : class where U : class
        {
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync(url, data).ConfigureAwait(false);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
            if (response.IsSuccessStatusCode == false)
            {
                throw new ApplicationException($"{(int)response.StatusCode} {response.ReasonPhrase} response from {url}");
            }
            return await Deserialize<U>(response);
        }

        /// <summary>
        /// Never throws on a non-200 status. It returns IsSuccessful false, the reason phrase and
        /// whatever part of the body parses as T.
        /// </summary>
        public async Task<BaseResponse<T>> PostResponse<T>(string url, T data) where T : class
        {
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync(url, data);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return new BaseResponse<T>(Deserialize<T>(response).Result);
            }

            // Error bodies are parsed too. If one is not valid JSON for T, the exception is
            // swallowed and Data keeps the default.
            T responseData = default(T)!;
            try
            {
                responseData = await Deserialize<T>(response);
            }
            catch (Exception)
            {

            }

            return new BaseResponse<T>()
            {
                IsSuccessful = false,
                Message = response.ReasonPhrase,
                Data = responseData
            };
        }

        public async Task<HttpResponseMessage> PostHttpResponse<T>(string url, T data)
        {
            // The request is disposed when the method returns, but the response is not; the caller
            // owns it and must check its status.
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Content = JsonContent.Create(data);
            return await _httpClient.SendAsync(request);
        }
        /// <summary>
        /// The status is not checked, so an error body that fits T comes back as the result, and
        /// one that does not fit surfaces as a JsonException.
        /// </summary>
        public async Task<T> Put<T>(string url, T data) where T : class
        {
            HttpResponseMessage response = await _httpClient.PutAsJsonAsync(url, data);
            if (response != null)
            {
                return await Deserialize<T>(response);
            }
            else
            {
                throw new ApplicationException("Null response from " + url);
            }
        }

        /// <summary>
        /// Only a null response throws. Any status, such as 404 or 500, completes normally.
        /// </summary>
        public async Task Delete(string url)
        {
            HttpResponseMessage response = await _httpClient.DeleteAsync(url);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
        }

        /// <summary>
        /// Returns the response unchecked and undisposed.
        /// </summary>
        public async Task<HttpResponseMessage> DeleteHttpResponse(string url)
        {
            return await _httpClient.DeleteAsync(url);
        }

        public async Task<U> Patch<T, U>(string url, T data) where T : class where U : class
        {
            HttpResponseMessage response = await _httpClient.PatchAsJsonAsync(url, data);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
            if (response.IsSuccessStatusCode == false)
            {
                throw new ApplicationException($"{(int)response.StatusCode} {response.ReasonPhrase} response from {url}");
            }
            return await Deserialize<U>(response);
        }

        /// <summary>
        /// Sends the content exactly as given and ignores the status. Passing an HttpContent picks
        /// this overload over Patch&lt;T&gt;, because C# prefers the non-generic candidate.
        /// </summary>
        public async Task Patch(string url, HttpContent content)
        {
            HttpResponseMessage response = await _httpClient.PatchAsync(url, content);
            if (response == null)
            {
                throw new ApplicationException("Null response from " + url);
            }
        }

        /// <summary>
        /// Options are built fresh on every call. Property names match regardless of case, and the
        /// strings "NaN", "Infinity" and "-Infinity" are accepted for floating-point members. An
        /// empty body gives default, and a literal JSON null comes back as null despite the
        /// non-null return type.
        /// </summary>
        private async Task<T> Deserialize<T>(HttpResponseMessage responseMessage)
        {
            T responseData = default(T)!;

            var jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
            };

            if (responseMessage.Content != null)
            {
                var text = await responseMessage.Content.ReadAsStringAsync();
                // A body of only whitespace also yields the default, not just an empty one.
                if (!string.IsNullOrWhiteSpace(text))
                    responseData = JsonSerializer.Deserialize<T>(text, jsonOptions)!;
            }

            return responseData;
        }

        /// <summary>
        /// Serializes data through JsonContent and, unlike Patch&lt;T,U&gt;, returns the response
        /// without a null or status check.
        /// </summary>
        public async Task<HttpResponseMessage> Patch<T>(string url, T data)
        {
            using var request = new HttpRequestMessage(HttpMethod.Patch, url);
            request.Content = JsonContent.Create(data);
            return await _httpClient.SendAsync(request);
        }
    }
}
