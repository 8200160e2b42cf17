/*
 * Sends JSON GET and POST requests through the client held by SoterreHttpClient and turns response
 * bodies into typed objects. Get and Post follow the same pattern: send, throw
 * ApplicationException on a null response, and throw on a non-success status unless throwOnFailure
 * is false, then hand the response to Deserialize. With throwOnFailure false an error body is
 * still deserialized, so callers can read failure fields from it.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixlalix.Soterre.Service;

public class SoterreHttpService : ISoterreHttpService
{
    private readonly HttpClient _httpClient;

    public SoterreHttpService(SoterreHttpClient soterreHttpClient)
    {
        // A null wrapper and a wrapper without a client both end in the same ArgumentException.
        var httpClient = soterreHttpClient?.HttpClient;
        if (httpClient == null)
        {
          throw new ArgumentException("SoterreHttpClient");
        }
        _httpClient = httpClient;
    }

    public async Task<T?> Get<T>(string url, bool throwOnFailure = true) where T : class
    {
        var responseMessage = await _httpClient.GetAsync(url);
        if (responseMessage == null)
        {
            throw new ApplicationException("Null response from " + url);
        }
        if (!responseMessage.IsSuccessStatusCode & throwOnFailure)
        {
            throw new ApplicationException((int) responseMessage.StatusCode + " " + responseMessage.ReasonPhrase + " response from " + url);
        }

        return await Deserialize<T>(responseMessage);
    }

    public async Task<U?> Post<T, U>(string url, T data, bool throwOnFailure = true) where T : class where U : class
    {
        // The body is data serialized as JSON; the request message is disposed when the method
        // returns.
        using var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = JsonContent.Create(data),
        };
        var response = await _httpClient.SendAsync(request);
        if (response == null)
        {
            throw new ApplicationException("Null response from " + url);
        }

        if (!response.IsSuccessStatusCode & throwOnFailure)
        {
            throw new ApplicationException($"{(int) response.StatusCode} {response.ReasonPhrase} response from {url}");
        }

        return await Deserialize<U>(response);
    }

    private async Task<T> Deserialize<T>(HttpResponseMessage responseMessage)
    {
        T response = default;

        var deserializeOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        // An absent, empty or whitespace-only body yields default(T), which is null for the class
        // types Get and Post use; malformed JSON throws from the serializer.
        if (responseMessage?.Content != null)
        {
            var stringResult = await responseMessage.Content.ReadAsStringAsync();
            if (!string.IsNullOrWhiteSpace(stringResult))
            {
                response = JsonSerializer.Deserialize<T>(stringResult, deserializeOptions);
            }
        }

        return response;
    }
}
