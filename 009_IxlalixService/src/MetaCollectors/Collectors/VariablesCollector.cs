/*
 * Gathers metadata for the variables of a Qlik app. CollectAsync fetches the variable list once,
 * then runs Collect for each listed item concurrently, capped by a semaphore, and every task adds
 * its results and errors to shared concurrent bags. If the list cannot be fetched, the method
 * returns early with a single error, and a failure on one variable is recorded as an error without
 * stopping the rest. Cancellation through ct is rethrown to the caller. Collect fills a
 * VariableMeta step by step, so a failure partway still returns the partly filled object along
 * with an error.
 */
using System.Collections.Concurrent;
using Qlik.Engine;
using Qlik.Sense.Client;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors
{
    public static class VariablesCollector
    {
        public static async Task<(IEnumerable<VariableMeta> resultVariables, IEnumerable<CollectorError> resultErrors)> CollectAsync(
            IAppWrapper appWrapper,
            TimeSpan timeout,
            int degreeOfParallelism,
            CancellationToken ct)
        {
            // Concurrent bags are needed because the per-variable tasks add to them from several
            // threads at once.
            var resultVariables = new ConcurrentBag<VariableMeta>();
            var resultErrors    = new ConcurrentBag<CollectorError>();

            IEnumerable<VariableObjectViewListContainer> items;
            try
            {
                var app     = await appWrapper.GetAppAsync(forceNew: false);
                using var variableList = await app.GetVariableListAsync();
                // Items are read from the layout inside the using scope, before the variable list
                // object is disposed.
                items       = variableList.Layout.VariableList.Items;
            }
            catch (Exception ex)
            {
                resultErrors.Add(ErrorCollector.CollectError(
                    "Variables",
                    $"Failed to list variables due to error: {ex.Message}", ex));
                // Callers get an empty variable set and one error instead of an exception.
                return (resultVariables, resultErrors);
            }

            try
            {
                ct.ThrowIfCancellationRequested();

                // Math.Max keeps at least one slot, so a degreeOfParallelism of 0 or -3 becomes 1
                // and the tasks cannot all block on a zero-count semaphore.
                using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));

                var tasks = items.Select(async variableObj =>
                {
                    // Waiting sits outside the try, so a cancelled wait throws without reaching
                    // the finally and never releases a slot it did not acquire.
                    await throttler.WaitAsync(ct).ConfigureAwait(false);
                    try
                    {
                        ct.ThrowIfCancellationRequested();
                        var (metaObj, metaErrors) = await Collect(variableObj, appWrapper);
                        resultVariables.Add(metaObj);
                        resultErrors.AddRange(metaErrors);
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
                    {
                        resultErrors.Add(ErrorCollector.CollectError(
                            "Variables",
                            $"Failed to collect info about variable '{variableObj.Name}' due to error: {ex.Message}", ex));
                    }
                    finally
                    {
                        // The slot is released in finally so that a failed variable does not
                        // shrink the pool.
                        throttler.Release();
                    }
                });

                await Task.WhenAll(tasks).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                resultErrors.Add(ErrorCollector.CollectError(
                    "Variables",
                    $"Failed to collect variables' info due to error: {ex.Message}", ex));
            }

            return (resultVariables, resultErrors);
        }

        public static async Task<(VariableMeta metaObj, IEnumerable<CollectorError> metaErrors)> Collect(
            VariableObjectViewListContainer item,
            IAppWrapper appWrapper)
        {
            var errors = new List<CollectorError>();
            var meta = new VariableMeta();
            try
            {
                meta.Name = item.Name;
                // A null definition becomes empty so that expansion and checking always receive a
                // string.
                meta.Def = item.Definition ?? string.Empty;
                meta.DefExpanded = await appWrapper.ExpandExpressionAsync(meta.Def);
                meta.IsScriptCreated = item.IsScriptCreated;
                // The expanded definition is checked here, not the raw one.
                meta.CheckResult = await QlikAppUtility.CheckExpression(appWrapper, meta.DefExpanded);
                meta.Description = item.Description;
            }
            catch (Exception ex)
            {
                errors.Add(ErrorCollector.CollectError(
                    meta,
                    $"Failed to collect info about variable with id '{item.Info?.Id ?? "null"}' due to error: {ex.Message}", ex));
            }
            // Meta is returned even after an error, holding whatever fields were set before the
            // failing step.
            return (meta, errors);
        }
    }
}
