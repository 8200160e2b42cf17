/*
 * Enriches each bookmark with the field metadata its selections name and the name of its sheet,
 * then links the matched fields to the bookmark through AnalyzerCommon.LinkFields. Failures are
 * recorded per bookmark, so one bad bookmark does not stop the rest. The cancellation check sits
 * outside the try, so cancellation is thrown to the caller.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers
{
    public static class BookmarksAnalyzer
    {
        public static void Analyze(MetaModel model, System.Threading.CancellationToken ct)
        {
            if (model.Bookmarks == null) return;
            // A lookup allows duplicate sheet ids, and the first name found wins; an unknown id
            // gives an empty sequence, so SheetName becomes an empty string.
            var sheetsById = model.Sheets?.ToLookup(x => x.Id, x => x.Name);
            foreach (var bookmark in model.Bookmarks)
            {
                ct.ThrowIfCancellationRequested();
                try
                {
                    var selectionFields = new List<FieldMeta>();
                    // Every field with a matching name is added, so same-named fields are all
                    // linked.
                    foreach (var fieldname in (bookmark?.SelectionFields ?? Enumerable.Empty<string>()))
                        selectionFields.AddRange(model.Fields.Where(x => x?.Name == fieldname));

                    // Assign Sheet Name
                    if (!string.IsNullOrEmpty(bookmark.SheetId) && sheetsById != null)
                        bookmark.SheetName = sheetsById[bookmark.SheetId].FirstOrDefault() ?? string.Empty;

                    AnalyzerCommon.LinkFields(selectionFields, bookmark, model);
                }
                catch (Exception ex)
                {
                    model.CollectorErrors.Add(ErrorCollector.CollectError(bookmark, ex.Message, ex, nameof(Analyze)));
                }
            }
        }
    }
}
