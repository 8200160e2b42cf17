/*
 * Init-only measure payload; Id defaults to empty, while Name and Def default to null.
 */
namespace Ixlalix.Shared.Dto.Requests;

public class CreateMeasureRequestDto
{
    public string Id { get; init; } = "";
    public string Name { get; init; }
    public string Def { get; init; }
}
