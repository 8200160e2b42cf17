/*
 * Places an object on a sheet; it does not extend IMetaBase, and ParentObjectId may be null.
 */
namespace Ixlalix.Shared.Model.Base;

public interface ISheetObjectMetaBase
{
    string SheetId { get; set; }
    string ObjectId { get; set; }
    string? ParentObjectId { get; set; }
}
