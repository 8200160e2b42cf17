/*
 * Gathers metadata for each master measure in a Qlik Sense app and returns the measures together
 * with error records, so most failures end up in the result instead of being thrown. CollectAsync
 * loads the measure list layout once. It then runs Collect for every listed item, with a semaphore
 * limiting how many run at once. All of these tasks write into two shared concurrent bags. Collect
 * gets the app again through the wrapper, loads the single measure and its layout, and fills a
 * MasterMeasureMeta, including the expanded form of the expression and the result of checking it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Qlik.Sense.Client;
using Qlik.Sense.RestClient;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class MasterMeasuresCollector
{
    public static async Task<(IEnumerable<MasterMeasureMeta> Measures, IEnumerable<CollectorError> Errors)> CollectAsync(IAppWrapper appWrapper,
                                                                                                                         TimeSpan timeout,
                                                                                                                         int degreeOfParallelism,
                                                                                                                         CancellationToken ct)
    {
        ConcurrentBag<MasterMeasureMeta> resultMeasures = [];
        ConcurrentBag<CollectorError> resultErrors = [];
        // The list fetch waits at least 300 seconds: a 60 s timeout becomes 300 s, while 600 s
        // stays 600 s. The per-measure calls in Collect use the timeout as given.
        var waitTime = timeout.TotalSeconds < 300 ? TimeSpan.FromSeconds(300) : timeout;

        MeasureListLayout? layout = null;

        ct.ThrowIfCancellationRequested();
        try
        {
            var app = await appWrapper.GetAppAsync(false);
            using var measureList = await app.GetMeasureListAsync().WaitAsync(waitTime, ct);
            layout = await measureList.GetLayoutAsync().WaitAsync(waitTime, ct);
        }
        catch (Exception e)
        {
            // Any failure while fetching the list ends the run with this one error and no
            // measures. This includes cancellation, because the catch takes every exception type.
            resultErrors.Add(ErrorCollector.CollectError("MasterMeasuresCollector", "EXCEPTION: MasterMeasuresCollector failed with: " + e.Message + ".", e, ErrorLevel.Error));
            return (resultMeasures, resultErrors);
        }

        try
        {
            ct.ThrowIfCancellationRequested();
            // Math.Max turns a zero or negative degree into 1, since SemaphoreSlim rejects a
            // negative initial count and a count of 0 would block every task.
            using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));
            var tasks = layout.MeasureList.Items.Select(async measureObj =>
            {
                ct.ThrowIfCancellationRequested();
                // The wait happens before the try, so if the wait is cancelled the finally is
                // never reached and no slot is released that was never taken.
                await throttler.WaitAsync(ct);
                try
                {
                    var (meta, errors) = await Collect(measureObj, timeout, appWrapper, ct);
                    // The meta is added even when Collect recorded an error, so the list may hold
                    // partly filled entries.
                    resultMeasures.Add(meta);
                    resultErrors.AddRange(errors);
                }
                catch (Exception e)
                {
                    resultErrors.Add(ErrorCollector.CollectError(measureObj?.Info?.Id, "Master Measures Error: ID: " + measureObj?.Info?.Id + " - EXCEPTION: " + e.Message, e, ErrorLevel.Error));
                }
                finally
                {
                    throttler.Release();
                }
            });
            // Select is lazy; the tasks start when WhenAll enumerates them.
            await Task.WhenAll(tasks).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // Cancellation during the per-measure phase is thrown to the caller, and anything
            // gathered so far is dropped.
            throw;
        }
        catch (Exception e)
        {
            resultErrors.Add(ErrorCollector.CollectError("MasterMeasuresCollector", "Master Measures Error: ID: " + e.Message, e, ErrorLevel.Error));
        }

        return (resultMeasures, resultErrors);
    }

    public static async Task<(MasterMeasureMeta Meta, IEnumerable<CollectorError> Errors)> Collect(MeasureObjectViewListContainer item, TimeSpan timeout, IAppWrapper appWrapper, CancellationToken ct)
    {
        IList<CollectorError> errors = [];
        MasterMeasureMeta meta = new();

        try
        {
            ct.ThrowIfCancellationRequested();
            var app = await appWrapper.GetAppAsync(false);
            // A timeout or cancellation here is caught below and reported as a Fatal error for
            // this one measure.
            var measure = await app.GetGenericMeasureAsync(item.Info.Id!).WaitAsync(timeout, ct);
            var layout = await measure.GetLayoutAsync().WaitAsync(timeout, ct);

            var expr = layout.Measure?.Def ?? string.Empty;
            meta.FullPropertyPath = "housekeeping/measures";
            meta.PropertyPath = "housekeeping/measures";
            meta.LibraryId = item.Info.Id;
            meta.Title = layout.Meta.Get<string>("title") ?? string.Empty;
            meta.Label = layout.Measure?.Label ?? string.Empty;
            meta.LabelExpression = layout.Measure?.LabelExpression ?? string.Empty;
            meta.Def = expr;
            meta.DefExpanded = await appWrapper.ExpandExpressionAsync(meta.Def);
            meta.Tags = item.Data.Tags;
            meta.CheckResult = await QlikAppUtility.CheckExpression(appWrapper, meta.Def, null);

            if (measure is not null)
            {
                // The description comes from the measure layout when it has a "description"
                // property. If it does not, the list item's meta is used, and an empty string if
                // that is missing too.
                meta.Description = !measure.Layout.Measure.IsSet("description") == true ? item.Meta.Get<string>("description") ?? string.Empty : measure.Layout.Measure.Get<string>("description");
            }
            else
            {
                meta.Description = string.Empty;
            }
        }
        catch (Exception e)
        {
            errors.Add(ErrorCollector.CollectError("MasterMeasuresCollector", "Master Measures Error: ID: " + (item?.Info?.Id ?? "not found") + " - EXCEPTION: " + e.Message, e, ErrorLevel.Fatal));
        }

        return (meta, errors);
    }
}
