using System.Collections.Concurrent;
using Qlik.Engine;
using Qlik.Sense.Client;
using Ixlalix.Service.Helpers;
using Ixlalix.Service.MetaCollectors.SheetActions;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaCollectors.Collectors;

/// <summary>
/// Collects sheet metadata from Qlik Sense apps using sheet list enumeration.
/// </summary>
public static class SheetsCollector
{
    /// <summary>
    /// Collects metadata for all sheets in the specified Qlik Sense app, including thumbnails, expressions, and child objects.
    /// Optionally applies sheet actions if configured in <paramref name="options"/>.
    /// </summary>
    /// <param name="app">The Qlik Sense app object.</param>
    /// <param name="timeout">Maximum time to wait for sheet list operations.</param>
    /// <param name="ownerResolver">Resolver to obtain sheet owner names.</param>
    /// <param name="ct">Cancellation token for async operation.</param>
    /// <param name="options">Collector options, including action execution.</param>
    /// <param name="globalBookmarkId">Global bookmark identifier for state restoration.</param>
    /// <param name="sheetsToCollect">
    /// Optional list of sheet IDs to collect. When specified (not null), only sheets with matching IDs will be collected.
    /// When null (default), all sheets are collected. This filter is typically provided by the ondemand API endpoint.
    /// </param>
    /// <returns>
    /// A task that returns a tuple containing:
    /// - <see cref="IEnumerable{SheetMeta}"/>: Collection of SheetMeta objects for each sheet.
    /// - <see cref="IEnumerable{SheetExpressionMeta}"/>: All SheetExpressionMeta objects across all sheets.
    /// - <see cref="IEnumerable{ActionMeta}"/>: All ActionMeta objects across all sheets.
    /// - <see cref="IEnumerable{CollectorError}"/>: Collector errors encountered during the operation.
    /// </returns>
    public static async Task<(
        IEnumerable<SheetMeta>,
        IEnumerable<SheetExpressionMeta>,
        IEnumerable<ActionMeta>,
        IEnumerable<CollectorError>)>
        CollectAsync(
            IApp app,
            TimeSpan timeout,
            int degreeOfParallelism,
            IOwnerResolver ownerResolver,
            CancellationToken ct,
            CollectorOptions options,
            string globalBookmarkId,
            IReadOnlyCollection<string>? sheetsToCollect)
    {
        // ConcurrentBag gives no ordering, so the returned sheets, expressions, actions and errors
        // come back in no particular order across sheets.
        var resultSheets = new ConcurrentBag<SheetMeta>();
        var resultExpressions = new ConcurrentBag<SheetExpressionMeta>();
        var resultActions = new ConcurrentBag<ActionMeta>();
        var resultErrors = new ConcurrentBag<CollectorError>();

        // Set minimum wait time to 300 seconds
        var waitTime = TimeSpan.FromMilliseconds(Math.Max(300000, timeout.TotalMilliseconds));
        // Sheet actions change selection state in the shared app session, so sheets must not be
        // processed concurrently while they run.
        var isActionsEnabled = options.ApplySheetActions;

        if (isActionsEnabled)
        {
            // Forcing one worker keeps one sheet's applied actions from leaking into another
            // sheet's collection before they are undone.
            degreeOfParallelism = 1;
        }

        // Get the list of sheets once — captured layout is reused by the parallel loop below.
        SheetListLayout sheetListLayout;
        try
        {
            // The wait is never shorter than 300 seconds, even when the caller passes a smaller
            // timeout; for example, a 60 s timeout still waits 300 s here.
            using var sheetList = await app.GetSheetListAsync().WaitAsync(waitTime, ct);
            sheetListLayout = await sheetList.GetLayoutAsync().WaitAsync(waitTime, ct);
        }
        catch (Exception ex)
        {
            resultErrors.Add(ErrorCollector.CollectError(
                name: "SheetListCollector",
                message: $"Error retrieving sheet list layout: {ex.Message}",
                exception: ex,
                stage: CollectorStages.MetadataCollection));
            // Without the sheet list there is nothing to iterate, so the call returns empty
            // collections plus this single error rather than throwing.
            return (resultSheets, resultExpressions, resultActions, resultErrors);
        }

        try
        {
            var sheets = sheetListLayout.AppObjectList.Items.ToList();

            // A null filter means collect every sheet, while an empty collection matches no IDs
            // and yields no sheets.
            if (sheetsToCollect != null)
            {
                sheets = sheets.Where(x => sheetsToCollect.Contains(x.Info.Id)).ToList();
            }

            // Collect in parallel with cancellation support. The degree of parallelism only
            // bounds the lambdas' synchronous starts, so the gate keeps that many sheets in
            // progress across their awaits.
            using var gate = new SemaphoreSlim(degreeOfParallelism);
            var tasks = Partitioner.Create(sheets, true)
                .AsParallel()
                .WithDegreeOfParallelism(degreeOfParallelism)
                .WithCancellation(ct)
                .Select(async sheetObj =>
                {
                    // Each sheet checks the token before starting, so cancellation stops new
                    // sheets but not one already in progress.
                    ct.ThrowIfCancellationRequested();
                    await gate.WaitAsync(ct);

                    // Per-sheet calls get the caller's timeout, not the raised waitTime used for
                    // the sheet list.
                    var (meta, itemExpressions, actions, errors) = await Collect(sheetObj, timeout, ownerResolver, ct, app, globalBookmarkId, options);
                    gate.Release();

                    // Thread-safe add to collections
                    resultSheets.Add(meta);
                    // Collect catches its own exceptions, so a failing sheet still adds a partly
                    // filled meta and its errors instead of ending the loop.
                    resultExpressions.AddRange(itemExpressions);
                    resultActions.AddRange(actions);
                    resultErrors.AddRange(errors);
                });

            // Await all tasks - parallel execution completes here
            await Task.WhenAll(tasks).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown so the caller sees it, and partial results gathered so far
            // are discarded.
            throw;
        }
        catch (Exception ex)
        {
            // Any other failure is recorded as one error, and whatever was already added to the
            // bags is still returned.
            resultErrors.Add(ErrorCollector.CollectError(
                name: "SheetListCollector",
                message: $"Error in parallel sheet collection: {ex.Message}",
                exception: ex,
                stage: CollectorStages.MetadataCollection));
        }

        return (resultSheets, resultExpressions, resultActions, resultErrors);
    }

    /// <summary>
    /// Collects metadata for a single sheet object, including properties and expressions, applying sheet actions if configured.
    /// </summary>
    /// <param name="item">The sheet object from Qlik Sense app layout.</param>
    /// <param name="timeout">Maximum time to wait for operations.</param>
    /// <param name="ownerResolver">Resolver for sheet owner names.</param>
    /// <param name="ct">Cancellation token for async operation.</param>
    /// <param name="app">Qlik Sense app instance.</param>
    /// <param name="globalBookmarkId">Bookmark identifier for state management.</param>
    /// <param name="options">Collector options.</param>
    /// <returns>
    /// A task that returns a tuple containing SheetMeta, SheetExpressionMeta collection, ActionMeta collection and errors collection.
    /// </returns>
    public static async Task<(
        SheetMeta,
        List<SheetExpressionMeta>,
        List<ActionMeta>,
        List<CollectorError>)>
        Collect(
            SheetObjectViewListContainer item,
            TimeSpan timeout,
            IOwnerResolver ownerResolver,
            CancellationToken ct,
            IApp app,
            string globalBookmarkId,
            CollectorOptions options)
    {
        var expressions = new List<SheetExpressionMeta>();
        var actions = new List<ActionMeta>();
        var errors = new List<CollectorError>();
        var meta = new SheetMeta();
        SheetActionExecutor? actionExecutor = null;
        string propertyPath;
        string propertyLocation;

        try
        {
            // These property reads are synchronous and ignore both timeout and ct, so a slow
            // engine call blocks this worker.
            var props = app.GetGenericObject(item.Info.Id).GetProperties();

            meta.Id = item.Info.Id;
            meta.Name = item.Data.Title;
            meta.StateName = props.StateName;

            // Get sheet actions and executes them on state change
            var sheetActions = props.Get<List<ActionMeta>>("qActions");

            if (sheetActions != null)
            {
                // Actions without a type are dropped before numbering, so ActionSeq counts only
                // the kept actions, starting at 1.
                sheetActions = [.. sheetActions.Where(x => !string.IsNullOrEmpty(x.ActionType))];

                foreach (var (value, i) in sheetActions.Select((value, i) => (value, i)))
                {
                    value.ObjectId = props.Info.Id;
                    value.ActionSeq = i + 1;
                    actions.Add(value);
                }
            }

            // Actions are always recorded in the metadata, but they are only executed when the
            // option is on.
            if (actions.Count > 0 && options.ApplySheetActions)
            {
                // Create per-sheet executor (each sheet may have different actions)
                actionExecutor = new SheetActionExecutor(sheetActions, globalBookmarkId);
                var actionErrors = await actionExecutor.ApplyForSheetAsync(meta.Id, app);
                errors.AddRange(actionErrors);
            }

            // Changes the sheet title from the expression and stores it as an expression in the sheet expressions metadata
            propertyPath = "/expression/value";
            propertyLocation = "sheet/title";

            // A non-null expression marks the title as computed, and the expression text then
            // replaces the plain title.
            meta.NameIsExpression = props.Get<string>(propertyPath) != null;

            if (props.Get<string>(propertyPath) != null)
            {
                meta.Name = props.Get<string>(propertyPath);
                // AddExpressionMeta reads propertyPath and propertyLocation when called, so both
                // must be set before each call.
                AddExpressionMeta(meta.Name);
            }

            meta.Rank = item.Data.Rank;
            meta.Description = item.Data.Description;
            meta.Thumbnail = props.Get<string>("thumbnail/qStaticContentUrl/qUrl");

            propertyPath = "/descriptionExpression";
            propertyLocation = "sheet/description";

            meta.DescriptionIsExpression = props.Get<string>(propertyPath) != null;

            if (props.Get<string>(propertyPath) != null)
            {
                meta.Description = props.Get<string>(propertyPath);
                AddExpressionMeta(meta.Description);
            }

            propertyPath = "/showCondition";
            propertyLocation = "sheet/showCondition";

            // An empty show condition is stored as is but not recorded as an expression.
            meta.ShowConditionExpression = props.Get<string>(propertyPath);

            if (!string.IsNullOrEmpty(meta.ShowConditionExpression))
            {
                AddExpressionMeta(meta.ShowConditionExpression);
            }

            meta.OwnerName = ownerResolver.ResolveOwner(item.Meta);
            // Published and Approved come from Convert.ToBoolean on raw meta values, so the
            // conversion rules decide the result.
            meta.Published = Convert.ToBoolean(item.Meta.Get<string>("published"));
            meta.Approved = Convert.ToBoolean(item.Meta.Get<object>("approved"));
        }
        catch (Exception ex)
        {
            // The partly filled meta is kept and returned, so callers can get a sheet entry with
            // only some fields set.
            errors.Add(ErrorCollector.CollectError(
                item: meta,
                message: $"Error collecting sheet metadata for ({item?.Info?.Id ?? "unknown ID"}). Result: {ex.Message}",
                exception: ex,
                stage: CollectorStages.SheetMetadataCollection));
        }
        finally
        {
            #region Undo State Changes

            // Undo runs even when an earlier step threw, so applied actions never stay in the
            // app session.
            if (actionExecutor != null)
            {
                var undoErrors = await actionExecutor.UndoCurrentActionsAsync(app);
                errors.AddRange(undoErrors);
            }

            #endregion
        }

        return (meta, expressions, actions, errors);

        // Record an expression meta on the given property path and add it to expressions
        void AddExpressionMeta(string def)
        {
            expressions.Add(new SheetExpressionMeta
            {
                SheetId = item.Info.Id,
                PropertyPath = propertyPath,
                FullPropertyPath = propertyPath,
                PropertyLocation = propertyLocation,
                Def = def,
                DefExpanded = app.ExpandExpression(def),
                CheckResult = QlikAppUtility.CheckExpression(app, def)
            });
        }
    }
}
