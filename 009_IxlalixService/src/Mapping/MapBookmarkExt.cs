/*
 * Maps bookmark metadata into a view model built on ToViewBase and into a flatter export row that
 * holds its meta identifier as text.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Service.Mapping;

namespace Ixlalix.Service.Mapping;

public static class MapBookmarkExt
{
    public static BookmarkViewModel ToView(this BookmarkMeta bookmark)
    {
        var view = bookmark.ToViewBase<BookmarkViewModel>();
        view.Approved = bookmark.Approved;
        view.CreationDate = bookmark.CreationDate;
        view.Id = bookmark.Id;
        view.MetaName = bookmark.MetaName;
        view.OwnerName = bookmark.OwnerName;
        view.Published = bookmark.Published;
        // The view joins SelectionFields with Util.JoinStringList, while the export row below
        // calls string.Join directly.
        view.SelectionFields = Util.JoinStringList(bookmark.SelectionFields, ", ");
        // TextSearch entries are separated by ';', not by the ", " used for the other joined
        // lists.
        view.TextSearch = string.Join(';', bookmark.TextSearch);
        view.Title = bookmark.Title;
        view.Description = bookmark.Description;
        view.SheetName = bookmark.SheetName;
        return view;
    }

    /// <summary>
    /// The export row leaves out MetaName and TextSearch and writes MetaId.Id as a string.
    /// </summary>
    public static ExportBookmarkViewModel ToExportView(this BookmarkMeta bookmark)
    {
        return new ExportBookmarkViewModel
        {
            Approved = bookmark.Approved,
            CreationDate = bookmark.CreationDate,
            Id = bookmark.Id,
            MetaId = bookmark.MetaId.Id.ToString(),
            OwnerName = bookmark.OwnerName,
            Published = bookmark.Published,
            SelectionFields = string.Join(", ", bookmark.SelectionFields),
            Title = bookmark.Title,
            Description = bookmark.Description,
            SheetName = bookmark.SheetName
        };
    }
}
