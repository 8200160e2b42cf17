/*
 * Specialises BaseResponse for app list pages and adds an ErrorType string. Each constructor runs
 * the base parameterless constructor first and then overwrites all four properties. The error form
 * therefore requires a message and a type together, while the data form marks success.
 */
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Shared.Dto.Responses;

public class GetApplistResponseDto : BaseResponse<AppIdentifierPageViewModel>
{
    public string? ErrorType { get; set; }

    public GetApplistResponseDto()
    {
        Data = null;
        IsSuccessful = false;
        Message = null;
        ErrorType = null;
    }

    public GetApplistResponseDto(AppIdentifierPageViewModel data)
    {
        Data = data;
        IsSuccessful = true;
        Message = null;
        ErrorType = null;
    }

    public GetApplistResponseDto(string errorMessage, string errorType)
    {
        Data = null;
        IsSuccessful = false;
        Message = errorMessage;
        ErrorType = errorType;
    }
}
