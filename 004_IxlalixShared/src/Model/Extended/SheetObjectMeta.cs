/*
 * Identifies one object on a sheet by its sheet, object and parent ids, with an optional flag
 * telling whether the object is missing.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class SheetObjectMeta : MetaBase, ISheetObjectMetaBase
    {
        public string SheetId { get; set; } = "";
        public string ObjectId { get; set; } = "";
        public string ParentObjectId { get; set; } = "";
        public bool? IsMissingObject { get; set; }
    }
}
