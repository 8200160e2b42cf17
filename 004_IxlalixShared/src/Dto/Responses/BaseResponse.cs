/*
 * Generic result envelope whose constructors set its state: no arguments gives an unsuccessful
 * empty result, data gives success, and a message gives failure.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class BaseResponse<T>
{
    public T? Data { get; set; }
    public bool IsSuccessful { get; set; }
    public string? Message { get; set; }

    public BaseResponse()
    {
        Data = default(T);
        IsSuccessful = false;
        Message = null;
    }
    public BaseResponse(T data)
    {
        Data = data;
        IsSuccessful = true;
        Message = null;
    }

    /// <summary>
    /// When T is string, new BaseResponse&lt;string&gt;("x") binds here rather than to the data
    /// constructor, because C# prefers the non-generic parameter, so the result reports failure.
    /// </summary>
    public BaseResponse(string errorMessage)
    {
        Data = default(T);
        IsSuccessful = false;
        Message = errorMessage;
    }
}
