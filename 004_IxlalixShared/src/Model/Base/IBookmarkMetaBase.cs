namespace Ixlalix.Shared.Model.Base;

/// <summary>
/// Bookmark metadata; SelectionFields and TextSearch are arrays and may be empty.
/// </summary>
public interface IBookmarkMetaBase : IMetaBase
{
    string Id { get; set; }                 // Id of bookmark object
    string Title { get; set; }              // Name of bookmark
    string Description { get; set; }        // Bookmark description
    string SheetId { get; set; }            //  Id of sheet bookmark was created on
    string[] SelectionFields { get; set; }  // List of fields which are in selection state
    string[] TextSearch { get; set; }       // Search criteria applied to fields
    string CreationDate { get; set; }       // Date the book mark was created
    bool Published { get; set; }
    bool Approved { get; set; }
    string OwnerName { get; set; }          // Bookmark owner
}
