/*
 * Maps the published and approved flags to a visibility: both give Base, published alone gives
 * Community, and anything else gives Private.
 */
using Ixlalix.Shared.Enums;
namespace Ixlalix.Shared.Helpers;

public static class MetaHelper {
    public static MetaItemVisibility GetMetaItemVisibility(bool published, bool approved) {
        if (published && approved) {
            return MetaItemVisibility.Base;
        } else if (published) {
            return MetaItemVisibility.Community;
        } else {
            return MetaItemVisibility.Private;
        }
    }
}
