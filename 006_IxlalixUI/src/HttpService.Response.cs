using System.Net.Http;
using Ixlalix.Shared.Dto.Responses;

// HttpService's wrapping of a raw response into a BaseResponse: the body as T on success, the
// body (or reason phrase) as the message otherwise.
internal sealed partial class HttpService
{
    private static BaseResponse<T> GetObjectResponse<T>(HttpResponseMessage responseMessage)
    {
        if (!responseMessage.IsSuccessStatusCode)
        {
            string body = responseMessage.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
            return new BaseResponse<T> { IsSuccessful = false, Message = string.IsNullOrEmpty(body) ? responseMessage.ReasonPhrase : body };
        }
        return new BaseResponse<T> { IsSuccessful = true, Data = GetResultObject<T>(responseMessage).GetAwaiter().GetResult() };
    }
}
