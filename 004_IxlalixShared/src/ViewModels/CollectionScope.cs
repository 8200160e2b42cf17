/*
 * Collection scopes; None, Full, ContentPublished and ContentUnpublished are aliases of Unknown,
 * All, Published and Unpublished.
 */
namespace Ixlalix.Shared.ViewModels;

public enum CollectionScope
{
    Unknown,
    All,
    Published,
    Unpublished,
    File,
    None = Unknown,
    ContentPublished = Published,
    ContentUnpublished = Unpublished,
    Full = All
}
