/*
 * HTTP helper contract. Get, Post, Put, Delete and Patch variants return a typed result, a
 * BaseResponse wrapper or the raw HttpResponseMessage. GetHttpClient exposes the underlying
 * HttpClient.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Ixlalix.Shared.Dto.Responses;

namespace Ixlalix.Shared.Service;


public interface IHttpService
{
    Task<T> Get<T>(string url) where T : class;
    Task<BaseResponse<T>> GetResponse<T>(string url);
    Task<HttpResponseMessage> GetHttpResponse(string url);
    Task<T> Post<T>(string url, T data) where T : class;
    Task<HttpResponseMessage> PostHttpResponse<T>(string url, T data);
    /// <summary>
    /// T is the request body type and U is the response type; both must be reference types.
    /// </summary>
    Task<U> Post<T, U>(string url, T data) where T : class where U : class;
    Task<BaseResponse<T>> PostResponse<T>(string url, T data) where T : class;
    Task<T> Put<T>(string url, T data) where T : class;
    Task Delete(string url);
    Task<HttpResponseMessage> DeleteHttpResponse(string url);
    Task<U> Patch<T, U>(string url, T data) where T : class where U : class;
    Task Patch(string url, HttpContent content);
    /// <summary>
    /// This overload returns the raw response, whereas Patch&lt;T, U&gt; returns a typed U and
    /// Patch(url, content) sends ready-made HttpContent.
    /// </summary>
    Task<HttpResponseMessage> Patch<T>(string url, T data);
    System.Net.Http.HttpClient GetHttpClient();
}
