/*
 * Holds lineage entries, each with a discriminator and a statement, plus an optional error for the
 * whole collection.
 */
namespace Ixlalix.Shared.ViewModels;

public class LineageCollectionViewModel : MetaBaseViewModel
{
    public string? Error { get; set; }
    public List<LineageViewModel> Lineages { get; set; } = [];
}

public class LineageViewModel : MetaBaseViewModel
{
    public string? Discriminator { get; set; }
    public string? Statement { get; set; }
}
