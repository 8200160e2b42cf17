namespace Ixlalix.Soterre.Service;

public interface ISoterreHttpService
{
    Task<T?> Get<T>(string url, bool throwOnFailure = true) where T : class;

    Task<U?> Post<T, U>(string url, T data, bool throwOnFailure = true) where T : class where U : class;
}
