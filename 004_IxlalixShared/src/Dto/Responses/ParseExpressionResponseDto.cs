/*
 * Subclass of BaseResponse that adds no members; each of its three constructors forwards to the
 * matching base constructor.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class ParseExpressionResponseDto<T> : BaseResponse<T>
{
    public ParseExpressionResponseDto()
    {
    }

    public ParseExpressionResponseDto(T data)
        : base(data)
    {
    }

    public ParseExpressionResponseDto(string errorMessage)
        : base(errorMessage)
    {      
    }
}
