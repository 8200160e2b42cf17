/*
 * Wraps one HttpClient in a get-only property that callers cannot reassign.
 */
namespace Ixlalix.Shared.Service;

public class SharedHttpClient
{
    public HttpClient HttpClient { get; }
}
