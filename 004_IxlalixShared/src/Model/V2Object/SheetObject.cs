/*
 * Describes an object on a sheet, tied to it by SheetId.
 */
namespace Ixlalix.Shared.Model.V2Object;

public class SheetObject
{
    public string Id { get; set; } = "";
    public string SheetId { get; set; } = "";
    public string Title { get; set; } = "";
    public string? Type { get; set; }
    public string? Description { get; set; }
}
