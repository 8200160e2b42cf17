/*
 * Sends GET, POST, PUT, DELETE and PATCH requests with JSON bodies through one HttpClient taken
 * from IxlalixApiHttpClient. Each verb has variants that return the raw HttpResponseMessage, throw
 * ApplicationException on a non-success status, deserialize the body with GetResultObject, or hand
 * the reply to GetObjectResponse to build a BaseResponse<T>. The HttpClient is set once in the
 * constructor and shared by every call, so no call order is required.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;

/// <summary>
///     Http Service
/// </summary>
internal sealed partial class HttpService : IHttpService
{
    /// <summary>
    /// Every request here goes through this client, so any base address or default headers set on
    /// it apply to the urls that callers pass.
    /// </summary>
    private readonly HttpClient _httpClient;
    private readonly IApplicationStateService applicationStateService;

    /// <summary>
    ///     Http Service
    /// </summary>
    public HttpService(IxlalixApiHttpClient httpClient, IApplicationStateService applicationStateService) {
        // A missing HttpClient fails here, at construction, instead of at the first request.
        _httpClient = httpClient.HttpClient ?? throw new ArgumentException(nameof(httpClient));
        this.applicationStateService = applicationStateService ?? throw new ArgumentException(nameof(applicationStateService));
    }

    /// <summary>
    ///     Returning UI HttpClient
    /// </summary>
    public HttpClient GetHttpClient() {
        // This is the shared instance; disposing it would make every later call in this class
        // fail.
        return _httpClient;
    }

    /// <summary>
    ///     Get Api call
    /// </summary>
    public async Task<T> Get<T>(string url) where T : class {
        // The status code is not checked, so an error reply's body is also deserialized as T.
        var responseMessage = await _httpClient.GetAsync(url);
        if (responseMessage == null) throw new ApplicationException("Cannot fetch data from " + url);
        return await GetResultObject<T>(responseMessage);
    }

    /// <summary>
    ///     Call Api of Get method
    /// </summary>
    public async Task<HttpResponseMessage> GetHttpResponse(string url) {
        var responseMessage = await _httpClient.GetAsync(url);
        if (responseMessage == null) throw new ApplicationException("Cannot fetch data from " + url);
        // A 404 on "api/users", for example, gives a message with "(404)", the reason phrase and
        // the code E0001_api/users.
        if (!responseMessage.IsSuccessStatusCode)
            throw new ApplicationException(
                $"The HTTP status code of the response was not expected ({(int)responseMessage.StatusCode}): {responseMessage.ReasonPhrase} . Please contact support with following error code: E0001_{url}");
        return responseMessage;
    }

    /// <summary>
    ///     Get Api call
    /// </summary>
    public async Task<BaseResponse<T>> GetResponse<T>(string url) {
        var responseMessage = await _httpClient.GetAsync(url);
        // The reply goes to GetObjectResponse with no null or status check here, so building the
        // BaseResponse<T> is left to that method.
        return GetObjectResponse<T>(responseMessage);
    }

    /// <summary>
    ///     Post Api call
    /// </summary>
    public async Task<T> Post<T>(string url, T data) where T : class {
        // The data is sent as JSON and the reply is read back as the same type T.
        var responseMessage = await _httpClient.PostAsJsonAsync(url, data);

        if (responseMessage == null) throw new ApplicationException("Cannot fetch data from " + url);

        return await GetResultObject<T>(responseMessage);
    }

    /// <summary>
    ///     Post Api call
    /// </summary>
    public async Task<U> Post<T, U>(string url, T data) where T : class where U : class {
        // The request is sent as T and the reply is read as a different type U, such as a request
        // DTO in and a result DTO out.
        var responseMessage = await _httpClient.PostAsJsonAsync(url, data);

        if (responseMessage == null) throw new ApplicationException("Cannot fetch data from " + url);

        return await GetResultObject<U>(responseMessage);
    }

    /// <summary>
    ///     Call Api of Post method with customized http response
    /// </summary>
    public async Task<BaseResponse<T>> PostResponse<T>(string url, T data) where T : class {
        var responseMessage = await _httpClient.PostAsJsonAsync(url, data);
        return GetObjectResponse<T>(responseMessage);
    }

    /// <summary>
    ///     Call Api of Post method with customized http response
    /// </summary>
    public async Task<HttpResponseMessage> PostHttpResponse<T>(string url, T data) {
        var postRequestMessage = new HttpRequestMessage(HttpMethod.Post, url);

        try {
            // JsonContent.Create serializes the data when the request is sent.
            postRequestMessage.Content = JsonContent.Create(data);
            var responseMessage = await _httpClient.SendAsync(postRequestMessage);
            return responseMessage;
        }
        finally {
            // The request and its content are disposed once SendAsync completes or throws. The
            // returned response is not disposed here, so the caller owns it.
            postRequestMessage?.Dispose();
        }
    }

    /// <summary>
    ///     Put Api call
    /// </summary>
    public async Task<T> Put<T>(string url, T data) where T : class {
        // No status check is made, so the body of an error reply is deserialized as T as well.
        var responseMessage = await _httpClient.PutAsJsonAsync(url, data);
        return await GetResultObject<T>(responseMessage);
    }

    /// <summary>
    ///     Delete the api call
    /// </summary>
    public async Task Delete(string url) {
        // The reply is discarded after the null and status checks.
        var responseMessage = await _httpClient.DeleteAsync(url);
        if (responseMessage == null) throw new ApplicationException("Cannot fetch data from " + url);
        if (!responseMessage.IsSuccessStatusCode)
            throw new ApplicationException(
                $"The HTTP status code of the response was not expected ({(int)responseMessage.StatusCode}): {responseMessage.ReasonPhrase} . Please contact support with following error code: E0001_{url}");
    }

    /// <summary>
    ///     Delete the api call
    /// </summary>
    public async Task<HttpResponseMessage> DeleteHttpResponse(string url) {
        var responseMessage = await _httpClient.DeleteAsync(url);
        // The caller receives the reply unchanged and must check its status.
        return responseMessage;
    }

    /// <summary>
    ///     Patch method
    /// </summary>
    public async Task Patch(string url, HttpContent content) {
        // A non-success status is not reported to the caller.
        var responseMessage = await _httpClient.PatchAsync(url, content);
        if (responseMessage == null) throw new ApplicationException("Cannot fetch data from " + url);
    }

    /// <summary>
    ///     Patch method
    /// </summary>
    public async Task<HttpResponseMessage> Patch<T>(string url, T data) {
        var formRequestMessage = new HttpRequestMessage(HttpMethod.Patch, url);

        try {
            // This is the same pattern as PostHttpResponse, but with the PATCH verb.
            formRequestMessage.Content = JsonContent.Create(data);
            var responseMessage = await _httpClient.SendAsync(formRequestMessage);
            return responseMessage;
        }
        finally {
            formRequestMessage?.Dispose();
        }
    }

    /// <summary>
    ///     Patch method
    /// </summary>
    public async Task<U> Patch<T, U>(string url, T data) where T : class where U : class {
        var formRequestMessage = new HttpRequestMessage(HttpMethod.Patch, url);

        try {
            formRequestMessage.Content = JsonContent.Create(data);
            var responseMessage = await _httpClient.SendAsync(formRequestMessage);
            if (responseMessage == null) throw new ApplicationException("Cannot fetch data from " + url);
            // The body is read as U, not as the type of the data that was sent.
            return await GetResultObject<U>(responseMessage);
        }
        finally {
            formRequestMessage?.Dispose();
        }
    }

    private static async Task<T> GetResultObject<T>(HttpResponseMessage responseMessage) {
        // New options are built on each call. Case-insensitive matching lets a JSON key "userName"
        // fill a property UserName. Named literals let a floating-point field accept "NaN" or
        // "Infinity" given as strings.
        var options = new JsonSerializerOptions {
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        // If there is no content or an empty body the result is default, which is null for the
        // class-constrained callers.
        var text = responseMessage.Content != null ? await responseMessage.Content.ReadAsStringAsync() : null;
        return string.IsNullOrWhiteSpace(text) ? default : JsonSerializer.Deserialize<T>(text, options);
    }
}
