/*
 * Gathers metadata for a list of visualization objects in an app by reading each object's generic
 * properties, with a cap on how many run at once. CollectAsync turns the input lists into lookup
 * sets, then runs Collect for each object ID under a semaphore. It pools each object's meta,
 * actions and errors into thread-safe bags. Collect works out the object's real type, follows a
 * library link to the master item's properties, reads its descriptive fields, labels it native,
 * extension or mashup, and numbers its actions. Failures become error entries rather than
 * exceptions, while cancellation is rethrown.
 */
using Qlik.Engine;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class VizObjectsCollector
{
    /// <summary>
    /// A null merged list returns three empty collections. Master IDs are matched case-sensitively
    /// and extension types case-insensitively. Results come back in no fixed order, because
    /// concurrent tasks fill the bags.
    /// </summary>
    public static async Task<(IEnumerable<VizObjectMeta> sheetObjects, IEnumerable<ActionMeta> objectActions, IEnumerable<CollectorError> errors)> CollectAsync(IAppWrapper appWrapper,
        IEnumerable<string>? mergedObjectList, IEnumerable<string> masterObjectList, IEnumerable<string> extensionList, int degreeOfParallelism, CancellationToken ct)
    {
        // Concurrent bags are used because many object tasks add to these collections at the same
        // time.
        var resultObjects = new ConcurrentBag<VizObjectMeta>();
        var resultActions = new ConcurrentBag<ActionMeta>();
        var resultErrors = new ConcurrentBag<CollectorError>();

        HashSet<string> masterSet = null;
        HashSet<string> extSet = null;

        try
        {
            if (mergedObjectList == null)
            {
                return (resultObjects, resultActions, resultErrors);
            }
            // A null master or extension list is treated as an empty set, so no object is flagged
            // as master and every extension counts as missing.
            masterSet = new HashSet<string>(masterObjectList ?? Enumerable.Empty<string>());
            extSet = new HashSet<string>(extensionList ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
        }
        catch (Exception exc)
        {
            resultErrors.Add(ErrorCollector.CollectError("", "Error collection meta for visualization objects: " + exc.Message, exc, "VizObjectMeta"));
            return (resultObjects, resultActions, resultErrors);
        }

        try
        {

            ct.ThrowIfCancellationRequested();
            var objectList = mergedObjectList.ToList();

            // A degreeOfParallelism of zero or below is raised to 1. For example, 0 runs one
            // Collect at a time, while 4 allows up to four in flight.
            using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));
            var tasks = objectList.Select(async objectId =>
            {
                // The wait sits outside the try, so a wait cancelled before a slot is taken never
                // reaches the Release in finally.
                await throttler.WaitAsync(ct).ConfigureAwait(false);
                try
                {
                    ct.ThrowIfCancellationRequested();

                    // Collect records its own per-object errors, so this catch only sees failures
                    // outside it; cancellation inside the slot is rethrown.
                    var (meta, actions, errors) = await Collect(appWrapper, objectId,masterSet, extSet).ConfigureAwait(false);
                    resultObjects.Add(meta);
                    resultActions.AddRange(actions);
                    resultErrors.AddRange(errors);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown rather than recorded, so it faults WhenAll and
                    // leaves CollectAsync.
                    throw;
                }
                catch (Exception exc)
                {
                    resultErrors.Add(ErrorCollector.CollectError("", $"Error collection meta for visualization object ID {objectId}: " + exc.Message, exc, "VizObjectMeta"));
                }
                finally
                {
                    // Releasing in finally keeps a failing object from permanently using up a
                    // slot.
                    throttler.Release();
                }
            });

            await Task.WhenAll(tasks).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception exc)
        {
            // This handles failures outside the per-object handler, such as enumerating the merged
            // list. Whatever was gathered before the failure is still returned.
            resultErrors.Add(ErrorCollector.CollectError("", "Error collecting all vizualizations meta: " + exc.Message + ". Collecting stopped.", exc, "VizObjectMeta"));
        }

        return (resultObjects, resultActions, resultErrors);
    }


    /// <summary>
    /// Any exception becomes an error entry, and its message is also stored on the returned meta's
    /// Error. In that case the meta carries little beyond its Id.
    /// </summary>
    public static async Task<(VizObjectMeta sheetObject, IEnumerable<ActionMeta> objectActions, IEnumerable<CollectorError> errors)> Collect(IAppWrapper appWrapper, string objectId, HashSet<string> masterObjectSet, HashSet<string> extensionSet)
    {
        var objectMeta = new VizObjectMeta() { Id = objectId };
        var objectActions = new List<ActionMeta>();
        var errors = new List<CollectorError>();

        string objectType = string.Empty;
        string objectTitle = "n/a";
        string masterVizId = string.Empty; //master visualization ID, if visualization is actually master visualization
        string? objectVizClass = null; //extension or native
        bool isExtensionMissing = false;
        string? objectError = null;
        // The master flag comes only from the set passed in, not from the object's properties.
        bool isMasterViz = masterObjectSet.Contains(objectId); //master visualization?
        string? extensionMeta = null;
        string? description = null;
        bool isMasterVizMissing = false;
        string? error = string.Empty;
        string? contextSetExpression = null;
        string? stateName = null;
        string analysis = string.Empty;

        try
        {
            var properties = await appWrapper.GetGenericObjectProperties(objectId).ConfigureAwait(false);
            objectType = properties.Info.Type;
            // Master objects keep their real chart type under qMasterObjectDef rather than in
            // Info.Type.
            if (objectType == "masterobject")
            {
                objectType = properties.Get<string>("qMasterObjectDef/qInfo/qType");
            }
            // For brush objects the type is read from the layout instead. The layout is disposed
            // in finally and the object handle by the using block.
            if (objectType == "brush")
            {
                using (var genericObjectInfo = await appWrapper.GetGenericObjectAsync(properties.Info.Id).ConfigureAwait(false))
                {
                    var layout = await genericObjectInfo.GetLayoutAsync().ConfigureAwait(false);
                    try
                    {
                        objectType = layout.Get<string>("qMasterObjectDef/qInfo/qType");
                    }
                    finally
                    {
                       layout?.Dispose(); 
                    }
                }
            }
            // A linked object takes its title, description and other fields from the library
            // item's properties. If that fetch fails, the object is flagged as missing its master
            // and keeps its own properties.
            if (properties.ExtendsId != null)
            {
                masterVizId = properties.ExtendsId;
                try
                {
                    properties = await appWrapper.GetGenericObjectProperties(masterVizId).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    isMasterVizMissing = true;
                }
            }

            var metaTitle = properties.Get<string>("qMetaDef/title");
            // Title precedence is qMetaDef/title, then title, then qChildListDef/title. For
            // example, an empty meta title and a null title give "", which falls through to the
            // child list title.
            objectTitle = !string.IsNullOrEmpty(metaTitle) ? metaTitle : properties.Get<string>("title") ?? string.Empty;
            if (string.IsNullOrEmpty(objectTitle))
            {
                objectTitle = properties.Get<string>("qChildListDef/title") ?? string.Empty;
            }
            description = properties.Get<string>("qMetaDef/description") ?? string.Empty;
            stateName = properties.StateName;
            contextSetExpression = properties.Get<Qlik.Engine.HyperCubeDef>("qHyperCubeDef")?.ContextSetExpression;
            analysis = properties.Get<string>("analysis") ?? string.Empty;

            objectVizClass = "native"; //default, overwrite if extension/mashup
            // Setting "visualization" makes the object an extension, and also having qExtendsId
            // makes it a mashup. A mashup's type becomes "qType/id", for example "mashup/n/a" when
            // both fields are absent. Otherwise the extension is missing if its type is not in the
            // extension set.
            if (properties.IsSet("visualization"))
            {
                objectVizClass = "extension";
                extensionMeta = properties.Get<AbstractStructure>("visualization").PrintStructure(Newtonsoft.Json.Formatting.Indented);
                if (properties.IsSet("qExtendsId"))
                {
                    objectVizClass = "mashup";
                    isExtensionMissing = false;
                    extensionMeta = properties.Get<AbstractStructure>("qExtendsId").PrintStructure(Newtonsoft.Json.Formatting.Indented);
                    objectType = properties.Get<AbstractStructure>("qExtendsId").Get<string>("qType") ?? "mashup";
                    objectType += "/";
                    objectType += properties.Get<AbstractStructure>("qExtendsId").Get<string>("id") ?? "n/a";
                }
                else {
                    isExtensionMissing = !extensionSet.Contains(objectType ?? string.Empty);
                }
            }

            var actions = properties.Get<List<ActionMeta>>("qActions");
            if (actions != null)
            {
                // Filtering comes before numbering, so ActionSeq stays 1-based and gap-free over
                // the kept actions. For example, types "", "a", "b" give a=1 and b=2. ObjectId
                // comes from the current properties, which are the library item's after a link.
                foreach (var (value, i) in actions.Where(x=>!string.IsNullOrEmpty(x.ActionType)).Select((value, i) => (value, i)))
                {
                    value.ObjectId = properties.Info.Id;
                    value.ActionSeq = i + 1;
                    objectActions.Add(value);
                }
            }

            // Fields are assigned only after every read has succeeded, so an exception leaves them
            // at their defaults.
            objectMeta.Id = objectId;
            objectMeta.Type = objectType ?? string.Empty;
            objectMeta.Title = objectTitle ?? string.Empty;
            objectMeta.LibraryId = masterVizId;
            objectMeta.VizClass = objectVizClass;
            objectMeta.IsExtensionMissing = isExtensionMissing;
            objectMeta.IsMasterVisualization = isMasterViz;
            objectMeta.ExtensionMeta = extensionMeta;
            objectMeta.IsMasterVisualizationMissing = isMasterVizMissing;
            objectMeta.Error = error;
            objectMeta.ContextSetExpression = contextSetExpression;
            objectMeta.Description = description;
            objectMeta.StateName = stateName;
            objectMeta.Analysis = analysis;

            if (objectError != null)
            {
                errors.Add(ErrorCollector.CollectError(objectMeta, objectError, null, "VizObjectMeta"));
            }
        }
        catch (Exception exc)
        {
            // The message includes the type resolved up to the failure, or the empty string if
            // nothing was read yet.
            string errorObject = objectId + (objectType != null ? $" (type:{objectType})" : string.Empty);
            var error2 = $"Error collecting meta for visualization object {errorObject}: {exc.Message}";
            errors.Add(ErrorCollector.CollectError(objectMeta, error2, exc, "VizObjectMeta"));
            objectMeta.Error = error2;
        }

        return (objectMeta, objectActions, errors);

    }

}
