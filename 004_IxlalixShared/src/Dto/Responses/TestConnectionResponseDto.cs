/*
 * Init-only result of a connection test: a success flag and a message that is empty by default.
 */
namespace Ixlalix.Shared.Dto.Responses;

public class TestConnectionResponseDto
{
    public bool IsSuccessful { get; init; }
    public string Message { get; init; } = "";
}
