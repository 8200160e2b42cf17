/*
 * Holds a label/value pair for a meta property, with an associated id, source meta ids, a code
 * flag, a resource key and a sheet id.
 */
namespace Ixlalix.Shared.ViewModels;

public class MetaPropertyViewModel
{
    public string? Label { get; set; }
    public string? Value { get; set; }
    public int AssociatedId { get; set; }
    public MetaIdViewModel[]? SourceMetaId { get; set; }
    public bool IsCode { get; set; }
    public string? ResourceKey { get; set; }
    public string? SheetId { get; set; }
}
