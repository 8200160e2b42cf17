using NLog;
using Qlik.Engine;
using Qlik.Sense.Client;
using Qlik.Sense.JsonRpc;
using Ixlalix.Service.Helpers;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlalix.Service.MetaCollectors.Collectors
{
    /// <summary>
    /// Collects all master dimensions from a Qlik app and returns them as a single collection in the approriate meta classes.
    /// </summary>
    public static class MasterDimensionsCollector
    {
        /// <summary>
        /// Collects all master dimensions from the Qlik app.
        /// </summary>
        /// <param name="appWrapper">The Qlik app.</param>
        /// <returns>A collection of all master dimensions converted to meta objects as well as errors encountered during processing.</returns>
        public static async Task<(IEnumerable<MasterDimensionMeta> dimensions, IEnumerable<ExpressionMetaBase> expressions, IEnumerable<CollectorError> errors)> CollectAsync(
            IAppWrapper appWrapper, TimeSpan timeout, int degreeOfParallelism, CancellationToken ct)
        {
            var resultDimensions = new ConcurrentBag<MasterDimensionMeta>();
            var resultExpressions = new ConcurrentBag<ExpressionMetaBase>();
            var resultErrors = new ConcurrentBag<CollectorError>();

            // The list fetch gets at least 300 seconds. A 60 s timeout becomes 300 s, while a 600
            // s timeout stays at 600 s. Per-dimension calls still use the plain timeout.
            var listTimeout = timeout.TotalSeconds < 300 ? TimeSpan.FromSeconds(300) : timeout; // ensure at least 5 minutes for the list fetch
            DimensionListLayout dimensionListLayout;

            try
            {
                var app = await appWrapper.GetAppAsync().WaitAsync(timeout, ct);
                // The list object is disposed when the try block ends. Only the fetched layout is
                // used after that, so the dimension work below does not depend on the list staying
                // open.
                using var dimensionList = await app.GetDimensionListAsync().WaitAsync(listTimeout, ct);
                dimensionListLayout = await dimensionList.GetLayoutAsync().WaitAsync(listTimeout, ct);
            }
            catch (Exception ex)
            {
                // return the error as this task failed
                resultErrors.Add(ErrorCollector.CollectError("app", $"An exception occurred while getting master dimension list from the app: {ex.Message}", ex));
                // If the list cannot be read, the method returns empty bags plus that one error,
                // without touching any dimension.
                return (resultDimensions, resultExpressions, resultErrors);
            }

            try
            {
                ct.ThrowIfCancellationRequested();
                // A value of zero or below still allows one dimension at a time, because
                // SemaphoreSlim rejects a count smaller than 1.
                using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));

                // If DimensionList is null, tasks is null and Task.WhenAll throws. The general
                // catch below then records that as a single error.
                var tasks = dimensionListLayout.DimensionList?.Items.Select(async dimensionObj =>
                {
                    ct.ThrowIfCancellationRequested();
                    // The wait observes ct, so a cancelled run stops dimensions that are still
                    // queued before they call the engine.
                    await throttler.WaitAsync(ct);
                    try
                    {
                        (var tdimension, var texpressions, var terrors) = await Collect(dimensionObj!, timeout, appWrapper, ct);
                        resultDimensions.Add(tdimension);
                        resultExpressions.AddRange(texpressions);
                        resultErrors.AddRange(terrors);
                    }
                    catch (Exception ex)
                    {
                        // Per-dimension failures, including a timeout or cancellation inside
                        // Collect, are recorded against that dimension's id. They do not abort the
                        // other dimensions.
                        resultErrors.Add(ErrorCollector.CollectError(dimensionObj?.Info?.Id, $"An exception occurred while collecting master dimension {dimensionObj?.Info?.Id} from the app: {ex.Message}", ex));
                    }
                    finally
                    {
                        // Release only runs after WaitAsync has succeeded, so the semaphore count
                        // stays balanced.
                        throttler.Release();
                    }
                });

                // The results are ConcurrentBags because the lambdas add to them concurrently. The
                // order of the returned items is therefore not defined.
                await Task.WhenAll(tasks).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Only cancellation from the outer check or from WhenAll reaches this point, and
                // it propagates instead of being recorded as an error.
                throw;
            }
            catch (Exception ex)
            {
                resultErrors.Add(ErrorCollector.CollectError("DimensionObject", $"An exception occurred while collecting master dimensions from the app: {ex.Message}", ex));
            }

            return (resultDimensions, resultExpressions, resultErrors);
        }


        /// <summary>
        /// Collects the master dimension and all related expressions from the Qlik app.
        /// </summary>
        /// <param name="item">The master dimension view from the Qlik app.</param>
        /// <returns>Returns a tuple with items of the master dimension meta object as well as expression meta objects linked to the dimension and error details</returns>
        public static async Task<(MasterDimensionMeta dimension, IEnumerable<ExpressionMetaBase> expressions, IEnumerable<CollectorError> errors)> Collect(DimensionObjectViewListContainer item, TimeSpan timeout, IAppWrapper appWrapper, CancellationToken ct)
        {
            // Title, description and tags come from the list entry and are set before the engine
            // calls. A failure below still returns a meta with these basic fields filled in.
            var errors = new List<CollectorError>();
            var expressions = new List<ExpressionMetaBase>();

            var meta = new MasterDimensionMeta();

            // collect the master dimension id
            var dimensionId = item.Info.Id;
            meta.LibraryId = dimensionId;

            // collect the master dimension title
            meta.Title = item.Data.Title ?? string.Empty;

            // default the dimension label to the title in case its not set in labelexpression
            meta.Label = item.Data.Title ?? string.Empty;

            // collect the master dimension grouping
            meta.Grouping = item.Data.Grouping.ToString() ?? string.Empty;

            // set the description from listobject data 
            meta.Description = item.Data.Description ?? string.Empty;

            // add tags from the listobject data
            meta.Tags = item.Data.Tags;

            try
            {
                var app = await appWrapper.GetAppAsync().WaitAsync(timeout, ct);

                // get the full master dimension object to check for description and labelexpression properties
                var dimension = await app.GetGenericDimensionAsync(item.Info.Id).WaitAsync(timeout, ct);

                // replace the description if its set in the description property
                if (dimension.Properties.Dim.IsSet("description"))
                {
                    // The description is read from the evaluated layout, not from Properties, so
                    // meta.Description holds the computed text rather than the raw expression.
                    var layout = await dimension.GetLayoutAsync().WaitAsync(timeout, ct);
                    meta.Description = layout?.Dim?.Get<string>("description") ?? string.Empty;

                    // collect the master dimension description expression
                    (var expDescription, var errDescription) = await Ixlalix.Service.Helpers.Expressions.MakeBaseExpression(app, dimensionId, dimension.Properties.Dim.Get<string>("description") ?? string.Empty, "Dimension.Description", timeout);
                    expressions.Add(expDescription);
                    errors.AddRange(errDescription);

                    // check the expression
                    expDescription.CheckResult = await QlikAppUtility.CheckExpression(appWrapper, QlikAppUtility.QuoteFieldname(expDescription.Def)).WaitAsync(timeout, ct);
                }

                // replace the label if its set in the labelexpression property
                if (dimension.Properties.Dim.IsSet("labelexpression"))
                {
                    var labelexpression = dimension.Properties.Dim.Get<string>("labelexpression");
                    // The label takes the raw property value, which is an expression, not its
                    // evaluated result. The title stays as the label when this property is not
                    // set.
                    meta.Label = labelexpression;

                    // collect the master dimension label expression
                    (var expLabelExpression, var errLabelExpression) = await Ixlalix.Service.Helpers.Expressions.MakeBaseExpression(app, dimensionId, meta.Label, "Dimension.LabelExpression", timeout);
                    expressions.Add(expLabelExpression);
                    errors.AddRange(errLabelExpression);

                    // check the expression
                    expLabelExpression.CheckResult = await QlikAppUtility.CheckExpression(appWrapper, QlikAppUtility.QuoteFieldname(expLabelExpression.Def)).WaitAsync(timeout, ct);
                }

                // now get the full dimension definition from the layout
                var dim = await app.GetGenericDimensionAsync(dimensionId).WaitAsync(timeout, ct);

                // collect the expressions used by the dimension
                foreach (var def in dim.Layout.Dim.FieldDefs)
                {
                    // Each field definition has its own try block, so one failing definition does
                    // not stop the rest from being collected.
                    try
                    {
                        // DefList grows one entry per loop pass. The type check and DefExpanded
                        // are recomputed on every pass, so the values from the last definition are
                        // the ones that remain.
                        meta.DefList.Add(def);

                        // The master dimension can either be a calculated dimension with no fieldname 
                        // or a field with a single fieldname. In the latter case we need to expand field variables.
                        if (QlikAppUtility.GetDimensionType(meta.DefList) == DimensionType.Calculated)
                        {
                            // Expansion has a fixed 90 second limit, independent of the timeout
                            // parameter.
                            meta.DefExpanded = await appWrapper.ExpandExpressionAsync(meta.Def).WaitAsync(TimeSpan.FromSeconds(90), ct);
                        }
                        else
                        {
                            meta.DefExpanded = meta.Def;
                        }

                        // check the expression and add to the result list if it fails
                        var checkResult = await QlikAppUtility.CheckExpression(appWrapper, QlikAppUtility.QuoteFieldname(def)).WaitAsync(timeout, ct);
                        // Only non-empty check results are stored, so an empty CheckResultList
                        // means every definition passed the check.
                        if (!string.IsNullOrEmpty(checkResult))
                        {
                            meta.CheckResultList.Add(checkResult);
                        }
                    }
                    catch (Exception ex)
                    {
                        errors.Add(ErrorCollector.CollectError(meta, message: $"An exception occurred while collecting master dimension definition for dimension {def} from the app: {ex.Message}", exception: ex));
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers failures in fetching the app or the dimension object. The meta
                // returned alongside it still holds only the values taken from the list entry.
                errors.Add(ErrorCollector.CollectError(meta, message: $"An exception occurred while collecting master dimension definition for dimension {dimensionId} from the app: {ex.Message}", exception: ex));
            }

            return (meta, expressions, errors);
        }
    }
}
