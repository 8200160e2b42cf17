/*
 * Same three-state envelope as BaseResponse, but standalone rather than derived from it. The
 * parameterless constructor gives an empty failure, data gives success, and a message gives
 * failure. When T is string, a string argument selects the message constructor.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class ViewResponseDto<T>
{
    public bool IsSuccessful { get; set; }
    public string? Message { get; set; }
    public T? Data { get; set; }

    public ViewResponseDto()
    {
        Data = default(T);
        IsSuccessful = false;
        Message = null;
    }
    public ViewResponseDto(T data)
    {
        Data = data;
        IsSuccessful = true;
        Message = null;
    }

    public ViewResponseDto(string errorMessage)
    {
        Data = default(T);
        IsSuccessful = false;
        Message = errorMessage;
    }
}
