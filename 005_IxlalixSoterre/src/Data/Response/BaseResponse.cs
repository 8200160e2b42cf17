/*
 * Wraps a call's result: the data constructor marks success, the message constructor marks
 * failure, and the parameterless one leaves an unsuccessful, empty response.
 */
namespace Ixlalix.Soterre.Data.Response
{
  public class BaseResponse<T>
  {
    public T? Data { get; set; }
    public bool IsSuccessful { get; set; }
    public string? Message { get; set; }

    public BaseResponse()
    {
      Data = default;
      IsSuccessful = false;
      Message = null;
    }

    public BaseResponse(T data)
    {
      Data = data;
      IsSuccessful  = true;
      Message = null;
    }

    public BaseResponse(string errorMessage)
    {
      Data = default;
      IsSuccessful = false;
      Message = errorMessage;
    }
  }
}
