/*
 * Gathers the parent–child links between each sheet of an app and the objects placed on it,
 * returning them as flat records along with any errors met. CollectAsync fetches the sheets and
 * runs Collect for each one under a semaphore that caps how many sheets are in flight, pooling
 * results into concurrent bags. Collect reads a sheet's layout and filters it by published state
 * against the options. For each cell it then walks the object tree depth-first through
 * CollectObjectTree, which relies on GetChildrenInfo to decide each object's children. Failures
 * are recorded per sheet or per cell rather than stopping the run, while cancellation propagates.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using Qlik.Engine;
using Qlik.Sense.Client;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class SheetObjectsCollector

{
    
    /// <summary>
    /// If the sheet list cannot be fetched, the method returns only that error; otherwise it merges
    /// every sheet's results. Concurrent bags are needed because sheet tasks add to them in
    /// parallel, so the order of results is not preserved.
    /// </summary>
    public static async Task<(IEnumerable<ISheetObjectMetaBase> SheetObjects, IEnumerable<CollectorError> Errors)> CollectAsync(
        IApp app, 
        TimeSpan timeout,
        int degreeOfParallelism, 
        CollectorOptions options,
        CancellationToken ct)

    {
        var resultSheetObjects = new ConcurrentBag<SheetObjectMeta>();
        var resultErrors = new ConcurrentBag<CollectorError>();
        IEnumerable<ISheet> sheets;
        try
        {
            sheets = app.GetSheets();

        }
        catch (Exception e)
        {
            
            resultErrors.Add(ErrorCollector.CollectError("Measures", "Sheets collection errorr: " + e.Message, e, "Sheet"));
            return (resultSheetObjects, resultErrors);
        }

        ct.ThrowIfCancellationRequested();

        // A zero or negative degreeOfParallelism becomes 1, for example Math.Max(1, 0) = 1, so
        // sheets run one at a time instead of every wait blocking on an empty semaphore.
        using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));
        var tasks = sheets.Select(async sheet =>
        {
            // The wait sits outside the try so that a cancelled wait never reaches finally and
            // releases a slot it did not take.
            await throttler.WaitAsync(ct).ConfigureAwait(false);
          
            try
            {
                ct.ThrowIfCancellationRequested();
                
                var (meta, errors) = await SheetObjectsCollector.Collect(sheet, timeout, app, options, ct);

                resultSheetObjects.AddRange(meta);
               resultErrors.AddRange(errors);
               

            }
            catch (Exception e) when (e is not OperationCanceledException || !ct.IsCancellationRequested)
            {
                
               // One failing or timed-out sheet is recorded and does not cancel the others; a
               // cancellation is not caught here.
               resultErrors.Add(ErrorCollector.CollectError("Dimension", "Object collection  " + sheet.Id + ": " + e.Message, e, "Sheet"));
            }
            finally
            {
                throttler.Release();
            }
        });

        // Select starts every sheet task at once; the semaphore only bounds how many get past
        // WaitAsync together.
        await Task.WhenAll(tasks).ConfigureAwait(false);
        return (resultSheetObjects, resultErrors);
    }
    
    public static async Task<(IEnumerable<SheetObjectMeta> SheetObjects, IEnumerable<CollectorError> Errors)> Collect(ISheet sheet, TimeSpan timeout, IApp app, CollectorOptions options,  CancellationToken ct)
    {
       
        
        var meta = new List<SheetObjectMeta>();
        var errors = new List<CollectorError>(); // <-- to collect exceptions
        
        // The layout fetch is bounded by both timeout and ct; a timeout throws out of Collect and
        // the caller records it as a sheet error.
        var layout = await sheet.GetLayoutAsync().WaitAsync(timeout, ct);
        var isPublished = Convert.ToBoolean(layout.Meta.Get<string>("published"));
        // Because && binds tighter than ||, the sheet is skipped when it is published and
        // published content is off, or unpublished and unpublished content is off; for example, a
        // published sheet with CollectContentPublished false returns empty lists.
        if (isPublished && !options.CollectContentPublished || !isPublished && !options.CollectContentUnpublished)
            return (meta, errors);
        foreach (var cell in layout.Cells)
        {
            try
            {
                ct.ThrowIfCancellationRequested();
            
                var genericOBJ = await app.GetGenericObjectAsync(cell.Name);
                await CollectObjectTree(app, sheet.Layout.Info.Id, genericOBJ, meta, timeout, ct);
                // A cell's own record has an empty parent id, marking it as a direct child of the
                // sheet; it is added after its descendants, so only cells whose walk completed get
                // it.
                meta.Add(CreateSheetObjectMeta(layout.Info.Id, string.Empty, cell.Name)); // Add sheet object relationship

    
            }
            catch (Exception e) when (e is not OperationCanceledException || !ct.IsCancellationRequested)
            {
                // A failing cell is recorded and the loop moves on to the next cell.
                errors.Add(ErrorCollector.CollectError("Measures", e.Message, e, "SheetObjects"));
            }
           
        }

        return (meta, errors);

    }

    private static async Task CollectObjectTree(IApp app, string sheetId, GenericObject parentObject, List<SheetObjectMeta> meta, TimeSpan timeout, CancellationToken ct)
    {
        // The visited set is per cell tree, so an object reachable from two cells gets a record
        // under each.
        var visitedObjects = new HashSet<string>();
        await CollectObjectTree(app, sheetId, parentObject, meta, timeout, visitedObjects, 0, 10, ct);
    }

    private static async Task CollectObjectTree(IApp app, string sheetId, GenericObject parentObject, List<SheetObjectMeta> meta, TimeSpan timeout, HashSet<string> visitedObjects, 
        int currentDepth, int maxDepth, CancellationToken ct)
    {
        // With maxDepth 10, depths 0 through 9 expand their children, so the walk goes at most ten
        // levels below the cell.
        if (currentDepth >= maxDepth) return;

        var childIds = await GetChildrenInfo(parentObject);

        foreach (var childId in childIds)
        {
            ct.ThrowIfCancellationRequested();
            // Skipping ids already seen stops cyclic references from recursing endlessly; the
            // first parent to reach a child keeps it.
            if (visitedObjects.Contains(childId)) continue; // Skip already visited

            try
            {
                // The record is added before the child is fetched, so a child that fails to load
                // still appears as a link, and the catch drops only its subtree.
                visitedObjects.Add(childId);
                meta.Add(CreateSheetObjectMeta(sheetId, parentObject.Id, childId));
            
                var child = await app.GetGenericObjectAsync(childId);
                await CollectObjectTree(app, sheetId, child, meta, timeout, visitedObjects, currentDepth + 1, maxDepth,  ct);
            }
            catch (Exception)
            {
                continue;
            }
        }
    }
    
    private static async Task<IEnumerable<string>> GetChildrenInfo(GenericObject obj)
    {
        var info = await obj.GetInfoAsync();
        // For listboxes, child ids come from qDimensionList: entries carrying an error code are
        // always kept, and the rest only when their field definitions text matches the
        // qDef.qFieldDefs of some qListObject entry.
        if (info.Type == "listbox")
        {
            var results = new List<string>();

            var layout = await obj.GetLayoutAsync();
            var listObject = layout.Get<IEnumerable<JObject>>("qDimensionList")
                             ?? Enumerable.Empty<JObject>();
            var selectedFileds = layout.Get<IEnumerable<JObject>>("qListObject")
                                     ?? Enumerable.Empty<JObject>();

            var selecteds = selectedFileds.Select(x => x.SelectToken("qDef.qFieldDefs")?.ToString());
            foreach (var x in listObject)
            {
                var id = x.SelectToken("qInfo.qId")?.ToString();
                var isCyclic = !string.IsNullOrEmpty(x.SelectToken("qError.qErrorCode")?.Value<string>());
                if (isCyclic)
                {
                    results.Add(id);
                    continue;
                }

                var fieldName = x.SelectToken("qListObjectDef.qDef.qFieldDefs")?.ToString();
                if (selecteds.Contains(fieldName))
                    results.Add(id);

            }


            return results;
        }

        // Objects without ExtendsId use the engine's child infos; objects that extend another read
        // dimension ids from the cached layout's qDimensionList, yielding an empty list when it is
        // absent.
        var properties = await obj.GetPropertiesAsync();
        if (properties?.ExtendsId == null)
        {
            var children = await obj.GetChildInfosAsync();
            return children.Select(x => x.Id).ToList();

        }
        var objectLayout = obj.Layout;
        var dim = objectLayout.Get<IEnumerable<JObject>>("qDimensionList");
        return dim?.Select(x => x.SelectToken("qInfo.qId")?.ToString()) ?? Enumerable.Empty<string>();
    }

    private static SheetObjectMeta CreateSheetObjectMeta(string sheetId, string parentObjectId, string objectId)
    {
        var meta = new SheetObjectMeta()
        {
            SheetId = sheetId,
            ObjectId = objectId,
            ParentObjectId = parentObjectId
        };
        return meta as SheetObjectMeta;
    }
    
}
