/*
 * Init-only validation outcome: a validity flag and a message that defaults to empty.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class ValidateConnectionResponseDto
{
    public bool IsValid { get; init; }
    public string Message { get; init; } = "";
}
