/*
 * Wraps an HttpClient, adding Accept JSON and API_VERSION v1 default headers that every later
 * request carries.
 */
namespace Ixlalix.Soterre.Service;

public class SoterreHttpClient
{
    public HttpClient  HttpClient { get; }

    public SoterreHttpClient(HttpClient httpClient)
    {
        HttpClient = httpClient;
        httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
        httpClient.DefaultRequestHeaders.Add("API_VERSION", "v1");
    }
}
