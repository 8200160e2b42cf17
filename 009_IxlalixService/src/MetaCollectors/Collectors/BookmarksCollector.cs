/*
 * Gathers metadata for the app's bookmarks and the search expressions stored in their selection
 * state, returning results and errors side by side instead of throwing. CollectAsync reads the
 * bookmark list layout once, checks each entry's published flag against the options, and hands
 * each remaining entry to Collect, merging the three per-item lists into its own. A failure on one
 * bookmark becomes an error entry and the loop moves on; only cancellation escapes.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Qlik.Sense.Client;
using Ixlalix.Service.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using System.Threading;
using ExpressionMetaBase = Ixlalix.Shared.Model.Extended.ExpressionMetaBase;
using IBookmarkList = Qlik.Sense.Client.IBookmarkList;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class BookmarksCollector
{
    public static async Task<(IEnumerable<BookmarkMeta> Bookmarks, IEnumerable<ExpressionMetaBase> Expressions, IEnumerable<CollectorError> Errors)> CollectAsync(
        IAppWrapper appWrapper,
        IOwnerResolver ownerResolver,
        CollectorOptions options,
        CancellationToken ct)
    {
        var app = await appWrapper.GetAppAsync();
        var bookmarks = new List<BookmarkMeta>();
        var expressions = new List<ExpressionMetaBase>();
        var errors = new List<CollectorError>();
        ct.ThrowIfCancellationRequested();
        BookmarkListLayout? layout;
        try
        {
            using var bookmarkList = await app.GetBookmarkListAsync();
            layout = await bookmarkList.GetLayoutAsync();
        }
        catch (Exception ex)
        {
            errors.Add(ErrorCollector.CollectError(Meta.BookmarkList, $"Error getting bookmark list: {ex.Message}", ex));
            // Without the layout there is nothing to iterate, so empty bookmark and expression
            // lists are returned with this single error.
            return (bookmarks, expressions, errors);
        }

        ct.ThrowIfCancellationRequested();

        // A null layout or a null list yields no items, so the method then returns three empty
        // sequences.
        foreach (var item in layout?.BookmarkList?.Items ?? Enumerable.Empty<BookmarkObjectViewListContainer>())
        {
            try
            {
                ct.ThrowIfCancellationRequested();
                var published = QlikAppUtility.ToBool(item.Meta.Get<bool>("published"));
                // For example, with CollectContentPublished false and CollectContentUnpublished
                // true, only unpublished bookmarks reach Collect.
                if ((published && !options.CollectContentPublished) || (!published && !options.CollectContentUnpublished))
                    continue;

                var (bookmark, exprs, itemErrors) = await Collect(item, ownerResolver);
                bookmarks.Add(bookmark);
                expressions.AddRange(exprs);
                errors.AddRange(itemErrors);
            }
            catch (OperationCanceledException)
            {
                // Rethrown so that cancellation stops the whole collection instead of being
                // recorded as a per-bookmark error by the catch below.
                throw;
            }
            catch (Exception ex)
            {
                errors.Add(ErrorCollector.CollectError(Meta.BookmarkList, $"Error collecting bookmark '{item?.Info?.Id ?? "[internal]"}': {ex.Message}", ex));
            }
        }
        return (bookmarks.AsEnumerable(), expressions.AsEnumerable(), errors.AsEnumerable());
    }

    /// <summary>
    /// Builds one BookmarkMeta from a list entry without throwing; errors are returned alongside a
    /// meta object that may be only partly filled.
    /// </summary>
    public static async Task<(BookmarkMeta BookmarkMeta, IEnumerable<ExpressionMetaBase> Expressions, IEnumerable<CollectorError> Errors)> Collect(BookmarkObjectViewListContainer item, IOwnerResolver ownerResolver)
    {
        var meta = new BookmarkMeta();
        var errors = new List<CollectorError>();
        var expressions = new List<ExpressionMetaBase>();
        try
        {
            meta.Id = item.Info.Id;
            meta.Title = item.Data?.Title;
            meta.Description = item.Data?.Description;
            meta.CreationDate = item.Data?.CreationDate;
            meta.SelectionFields = item.Data?.SelectionFields?.Split('\u000f') ?? Array.Empty<string>();
            meta.OwnerName = ownerResolver.ResolveOwner(item.Meta);
            meta.Published = QlikAppUtility.ToBool(item.Meta.Get<bool>("published"));
            meta.Approved = QlikAppUtility.ToBool(item.Meta.Get<bool>("approved"));
            var searches = new List<string>();
            if (item.Data != null)
            {
                try
                {
                    var json = JObject.Parse(item.Data.ToString());
                    // The sheet id is read from the first qStateData entry when qStateData is an
                    // array, else from qStateData as a single object, else from the typed SheetId
                    // property.
                    meta.SheetId = json.SelectToken("qStateData[0].qSheetId")?.Value<string>() ??
                                   json.SelectToken("qStateData.qSheetId")?.Value<string>() ??
                                   item.Data?.SheetId;
                    foreach (var state in json.SelectTokens("qStateData[*]"))
                    {
                        foreach (var expression in state.SelectTokens("qFieldItems[*]"))
                        {
                            var searchToken = expression.SelectToken("qSearchExpression");
                            if (searchToken != null)
                            {
                                searches.Add(searchToken.Value<string>());
                                // Each search string is also turned into an expression record tied
                                // to this bookmark's id; that helper's own errors are merged
                                // rather than thrown.
                                var (ee, e) = await Helpers.Expressions.MakeBaseExpression(item!.Session!.App, meta.Id, searchToken.Value<string>(), Meta.SearchExpression);
                                ee.PropertyPath = "ItemsSearches";
                                expressions.Add(ee);
                                errors.AddRange(e);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A parse or expression failure keeps the fields already set and any searches
                    // found before it, because TextSearch is still assigned below.
                    var id = item.Info != null ? item.Info.Id : "[internal]";
                    var errorMessage = $"Error collecting data for bookmark '{id}': {ex.Message}";
                    errors.Add(ErrorCollector.CollectError(meta, errorMessage, ex));
                }
            }
            meta.TextSearch = searches.ToArray();
        }
        catch (Exception ex)
        {
            errors.Add(ErrorCollector.CollectError(meta, $"Error collecting data for bookmark '{ex.Message}", ex));
        }
        return (meta, expressions, errors);
    }
}
