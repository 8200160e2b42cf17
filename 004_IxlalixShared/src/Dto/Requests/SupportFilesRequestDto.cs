/*
 * Payload listing file paths; the array is null unless it is set.
 */
namespace Ixlalix.Shared.Dto.Requests;

public class SupportFilesRequestDto
{
    public string[] FilePaths { get; set; }
}
