/*
 * Measures how long the engine takes to compute each visualization's layout and records its
 * hypercube size and its dimension and measure counts. CollectAsync walks the objects in order,
 * letting a SheetActionExecutor apply the current sheet's actions before each one, then either
 * reuses an earlier result for objects based on the same master visualization or calls Collect to
 * time it. Collect adds a temporary soft-patched measure to hypercube objects so their definition
 * differs on each run, times GetLayoutAsync under a timeout, and removes the patch in its finally
 * block. A timer reports progress every second while the loop runs.
 */
using System.Timers;
using Newtonsoft.Json;
using NLog;
using Qlik.Engine;
using Qlik.Sense.Client.Visualizations;
using Ixlalix.Service.MetaCollectors.SheetActions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Timer = System.Timers.Timer;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class CalcTimeCollector
{
    private static readonly NLog.Logger Log = LogManager.GetCurrentClassLogger();

    public static async Task<(IEnumerable<CalcTimeMeta> CalcTimes, IEnumerable<CollectorError> Errors)> CollectAsync(
        IAppWrapper appWrapper,
        TimeSpan timeout,
        IEnumerable<VizObjectMeta> vizobjects,
        IEnumerable<ActionMeta> sheetActions,
        string globalBookmarkId,
        string bookmarkApplied,
        Action<int, int>? progressCallback,
        CancellationToken ct)
    {
        var calcTimes = new List<CalcTimeMeta>();
        var errors = new List<CollectorError>();
        // Keyed by master visualization id; an entry is written either by the master object itself
        // or by the first measured object that links to it.
        var masterVizCalcTimeCache = new Dictionary<string, CalcTimeMeta>();
        var actionExecutor = new SheetActionExecutor(sheetActions, globalBookmarkId);

        try
        {
            var totalObjects = vizobjects.Count();
            var collectedObjects = 0;

            var app = await appWrapper.GetAppAsync().ConfigureAwait(false);

            // The Elapsed handler runs on a timer thread and reads the loop counter as it stands;
            // disposing the timer at the end of the block stops the reports.
            using (var progressTimer = new Timer { Interval = 1000, AutoReset = true })
            {
                progressTimer.Elapsed += (_, _) => progressCallback?.Invoke(totalObjects, collectedObjects);
                progressTimer.Start();

                foreach (var obj in vizobjects)
                {
                    // Actions are applied before the cache check, so a reused result is still
                    // labelled with the actions active for this object's sheet.
                    var switchErrors = await actionExecutor.ApplyForSheetAsync(obj.SheetId, app);
                    errors.AddRange(switchErrors);

                    // For example, if master object M was measured earlier, a later chart whose
                    // LibraryId is M copies M's numbers instead of being timed again.
                    if (!string.IsNullOrEmpty(obj.LibraryId) && masterVizCalcTimeCache.TryGetValue(obj.LibraryId, out var cached))
                    {
                        Log.Debug($"[CalcTime] Cache hit for: {obj.Id}");
                        var reused = CopyFromMasterViz(cached, obj.Id, obj.LibraryId);
                        reused.SelectApplied = actionExecutor.ActiveActionsDescription;
                        calcTimes.Add(reused);
                    }
                    else
                    {
                        var (calcTime, objErrors) = await Collect(obj, appWrapper, timeout, bookmarkApplied, ct);
                        calcTime.SelectApplied = actionExecutor.ActiveActionsDescription;
                        calcTimes.Add(calcTime);
                        errors.AddRange(objErrors);

                        if (obj.InMasterLibrary)
                        {
                            // A master object is cached under its own id, so linked objects whose
                            // LibraryId equals that id reuse it; it overwrites any earlier entry.
                            masterVizCalcTimeCache[obj.Id] = calcTime;
                        }
                        else if (!string.IsNullOrEmpty(obj.LibraryId) && !masterVizCalcTimeCache.ContainsKey(obj.LibraryId))
                        {
                            // Only the first linked object measured for a library id is cached;
                            // later ones reuse that result rather than replacing it.
                            masterVizCalcTimeCache[obj.LibraryId] = calcTime;
                        }
                    }

                    collectedObjects++;
                }

                // Runs once after all objects, reverting the actions left active for the last
                // sheet.
                var undoErrors = await actionExecutor.UndoCurrentActionsAsync(app);
                errors.AddRange(undoErrors);
            }
        }
        catch (Exception ex)
        {
            // Any exception here ends the loop; results gathered up to that point are still
            // returned along with this error.
            errors.Add(ErrorCollector.CollectError(Meta.CalcTimes, ex.Message, ex));
        }

        return (calcTimes.AsEnumerable(), errors.AsEnumerable());
    }

    /// <summary>
    /// Copies every measured value from the cached result but sets the new object id, the master id
    /// and the reuse flag.
    /// </summary>
    private static CalcTimeMeta CopyFromMasterViz(CalcTimeMeta cached, string objectId, string masterVizId) =>
        new CalcTimeMeta
        {
            ObjectId = objectId,
            ObjectName = cached.ObjectName,
            CalcTime = cached.CalcTime,
            NumOfColumns = cached.NumOfColumns,
            NumOfRows = cached.NumOfRows,
            MeasureCount = cached.MeasureCount,
            DimensionCount = cached.DimensionCount,
            SelectApplied = cached.SelectApplied,
            BookmarkApplied = cached.BookmarkApplied,
            Description = cached.Description,
            ErrorCode = cached.ErrorCode,
            MasterVizId = masterVizId,
            IsReusedFromMasterViz = true,
        };

    /// <summary>
    /// Times a single object; failures and timeouts come back as errors with a partly filled meta,
    /// and only a requested cancellation is thrown.
    /// </summary>
    public static async Task<(CalcTimeMeta CalcTimeMeta, IEnumerable<CollectorError> Errors)> Collect(VizObjectMeta obj, IAppWrapper appWrapper, TimeSpan timeout, string bookmarkApplied, CancellationToken ct)
    {
        Log.Debug($"[CalcTime] Collect called for: {obj.Id}");
        var errors = new List<CollectorError>();
        var salted = false;
        GenericObject genericObject = null;
        var meta = new CalcTimeMeta
        {
            ObjectId = obj.Id,
            BookmarkApplied = bookmarkApplied,
        };

        try
        {
            var app = await appWrapper.GetAppAsync().ConfigureAwait(false);
            genericObject = await app.GetGenericObjectAsync(obj.Id);

            var properties = await genericObject.GetEffectivePropertiesAsync();
            salted = false;
            if (properties.IsSet("qHyperCubeDef"))
            {
                var hyperCubeDef = properties.Get<HyperCubeDef>("qHyperCubeDef");
                // A value of -1 marks a null measure or dimension list, as distinct from an empty
                // list, which gives 0.
                meta.MeasureCount = hyperCubeDef.Measures != null ? hyperCubeDef.Measures.Count() : -1;
                meta.DimensionCount = hyperCubeDef.Dimensions != null ? hyperCubeDef.Dimensions.Count() : -1;
            }

            salted = await SaltObjectIfNecessaryAsync(genericObject, properties).ConfigureAwait(false);

            var timer = new System.Diagnostics.Stopwatch();
            timer.Start();

            // Only the layout call sits inside the stopwatch. WaitAsync throws TimeoutException
            // after the timeout and OperationCanceledException if the token fires; in both cases
            // CalcTime keeps its default.
            var layout = await genericObject.GetLayoutAsync()
                                            .WaitAsync(timeout, ct)
                                            .ConfigureAwait(false);
            meta.CalcTime = (int)timer.ElapsedMilliseconds;

            SetDimensionsMeasuresSizeAndError(salted, meta, layout);
            SetDescription(meta, layout);
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            // An OperationCanceledException not caused by this token falls through to the general
            // catch and is recorded as an error.
            throw;
        }
        catch (Exception ex)
        {
            var objDesc = $"{obj.Id} " + (obj.Type != null ? $"[{obj.Type}]" : string.Empty);
            string errorMessage;
            if (ex is TimeoutException)
            {
                // With a timeout of 90.5 seconds the message states 90, because the int cast drops
                // the fraction.
                errorMessage = $"Cannot retrieve calculation time for '{objDesc}' because it took more than {(int)timeout.TotalSeconds} seconds to respond. Probably object is enormous";
            }
            else
            {
                errorMessage = $"Error calculating time for '{objDesc}': {ex.Message}";
            }
            Log.Error(errorMessage);
            errors.Add(ErrorCollector.CollectError(obj, errorMessage, ex));
        }
        finally
        {
            if (salted)
            {
                try
                {
                    // The patch was applied as soft, so clearing soft patches restores the
                    // object's definition; this runs whether timing succeeded or failed.
                    await genericObject.ClearSoftPatchesAsync();
                }
                catch (Exception ex)
                {
                    Log.Error($"Error clearing soft patches for '{obj.Id}': {ex.Message}");
                    errors.Add(ErrorCollector.CollectError(obj, ex.Message, ex));
                }
            }
        }
        Log.Debug($"[CalcTime] Collect finished for: {obj.Id}");
        return (meta, errors);
    }

    /// <summary>
    /// Returns true only after the patch is applied, so a failure while patching leaves salted
    /// false in Collect and skips the clean-up.
    /// </summary>
    private static async Task<bool> SaltObjectIfNecessaryAsync(GenericObject genericObject, GenericObjectProperties properties)
    {
        if (!properties.IsSet("qHyperCubeDef"))
            return false;

        var timestamp = DateTime.Now.Ticks.ToString();
        // Keeps the last nine digits of the tick count, so the measure's definition is a number
        // that differs between calls.
        timestamp = timestamp.Substring(timestamp.Length - 9, 9);

        var measure = new NxMeasure
        {
             Def = new NxInlineMeasureDef
             {
                  Def = timestamp,
                  Grouping = NxGrpType.GRP_NX_NONE,
             },
        };
            
        var patches = new[]
        {
             new NxPatch
             {
                  Op = NxPatchOperationType.Add,
                  Path = $"/qHyperCubeDef/qMeasures/{properties.Get<HyperCubeDef>("qHyperCubeDef").Measures.Count()}",
                  Value = JsonConvert.SerializeObject(measure),
             },
        };

        await genericObject.ApplyPatchesAsync(patches, true);
        measure.Dispose();
            
        return true;
    }

    private static void SetDescription(CalcTimeMeta meta, GenericObjectLayout layout)
    {
        if (layout.IsSet("qExtendsId"))
        {
            meta.Description = layout.Get<string>("qExtendsId") ?? string.Empty;
        }
        else
        {
            meta.Description = layout.Meta?.Get<string>("description") ?? string.Empty;
        }
    }

    private static void SetDimensionsMeasuresSizeAndError(bool salted, CalcTimeMeta meta, GenericObjectLayout layout)
    {
        if (layout.IsSet("qHyperCube"))
        {
            var hyperCube = layout.Get<HyperCube>("qHyperCube");
            // The salt measure adds one column, which is subtracted: two dimensions, three
            // measures and the salt give cx 6 and NumOfColumns 5. The cx > 0 check stops an empty
            // cube from reporting -1.
            meta.NumOfColumns = salted && hyperCube.Size.cx > 0 ? hyperCube.Size.cx - 1 : hyperCube.Size.cx;
            meta.NumOfRows = hyperCube.Size.cy;
            meta.ErrorCode = hyperCube.Error?.ErrorCode ?? 0;
        }
        else if (layout.IsSet("qListObject"))
        {
            var listObject = layout.Get<ListboxListObject>("qListObject");
            meta.NumOfColumns = salted ? listObject.Size.cx - 1 : listObject.Size.cx;
            meta.NumOfRows = listObject.Size.cy;
        }
    }
}
