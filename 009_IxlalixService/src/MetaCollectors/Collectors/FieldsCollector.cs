/*
 * Gathers per-field metadata from a Qlik Sense app. Field names come from the table records of the
 * tables-and-keys model, with duplicates removed, and the derived-field groupings are fetched once
 * beforehand. Each field is then described concurrently, with a semaphore capping how many run at
 * once, and results and errors go into thread-safe bags. A failure while listing ends the run with
 * no fields, a failure on one field becomes an error entry, and real cancellation propagates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Qlik.Sense.Client;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QlikAppMetada;


namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class FieldsCollector
{
    /// <summary>
    /// Returns concurrent bags, so the order of fields and errors follows completion order, not the
    /// listing order.
    /// </summary>
    public static async Task<(IEnumerable<FieldMeta>, IEnumerable<CollectorError>)> CollectAsync(IAppWrapper appWrapper, TimeSpan timeout, int degreeOfParallelism, AppReloadMetadata reloadMetadata, bool hasSectionAccess, CancellationToken ct)
    {
        var resultFields = new ConcurrentBag<FieldMeta>();
        var resultErrors = new ConcurrentBag<CollectorError>();
        IEnumerable<string> fieldNames;
        List<DerivedFields> derived;
        try
        {
            fieldNames = await GetCalculatedFieldNamesAsync(appWrapper);
            var derivedFields = await QlikAppUtility.GetDerivedFieldNamesAsync(appWrapper);
            derived = derivedFields.ToList();
        }
        catch (Exception listEx)
        {
            // One catch covers both listing calls, so if either fails no field is attempted and
            // the result is an empty field list plus this single error.
            resultErrors.Add(ErrorCollector.CollectError(CollectorNames.FieldsCollector, $"Failed to list fields: {listEx.Message}", listEx, nameof(QlikSense.CalculatedFields)));
            return (resultFields, resultErrors);
        }

        try
        {
            ct.ThrowIfCancellationRequested();
            // Math.Max keeps at least one slot, so a degreeOfParallelism of 0 or -3 still runs
            // fields one at a time.
            var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));
            try
            {
                var tasks = fieldNames.Select(async fieldName =>
                {
                    // The wait sits outside the try, so cancellation while waiting does not reach
                    // the finally and does not release a slot it never took.
                    await throttler.WaitAsync(ct).ConfigureAwait(false);
                    try
                    {
                        ct.ThrowIfCancellationRequested();
                        // Collect catches its own failures, so this catch only sees unexpected
                        // errors, recorded per field rather than stopping other fields;
                        // cancellation propagates.
                        var (fieldMeta, errs) = await Collect(fieldName, appWrapper, derived, timeout, reloadMetadata, hasSectionAccess, ct);
                        resultFields.Add(fieldMeta);
                        resultErrors.AddRange(errs);
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
                    {
                        resultErrors.Add(ErrorCollector.CollectError(CollectorNames.FieldsCollector, $"Failed to collect field '{fieldName}': {ex.Message}", ex, nameof(QlikSense.CalculatedFields)));
                    }
                    finally
                    {
                        throttler.Release();
                    }
                });
                // All field tasks are started when WhenAll enumerates the lazy Select; if
                // cancellation escapes one of them, awaiting rethrows it to the handler below.
                await Task.WhenAll(tasks).ConfigureAwait(false);
            }
            finally
            {
                // Disposed only after every task has finished, since each one releases the
                // semaphore in its finally.
                throttler.Dispose();
            }
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            resultErrors.Add(ErrorCollector.CollectError(CollectorNames.FieldsCollector, $"Fields collection failed: {ex.Message}", ex, nameof(QlikSense.CalculatedFields)));
        }

        return (resultFields, resultErrors);
    }

    /// <summary>
    /// Collect field information
    /// </summary>
    /// <param name="reloadMetadata">
    /// Metadata from the most recent app reload. If the current user has section access,
    /// field ByteSize and Cardinal are taken from reload metadata Profiling (required because app.
    /// GetFieldDescriptionAsync returns -1 and 0 for section-access fields).
    /// </param>
    /// <param name="hasSectionAccess">True if current reload metadata was produced with section access.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Tuple of fieldMeta, listOfErrors</returns>
    public static async Task<(FieldMeta, IEnumerable<CollectorError>)> Collect(string fieldName, IAppWrapper appWrapper, List<DerivedFields> derivedFields, TimeSpan timeout, AppReloadMetadata reloadMetadata, bool hasSectionAccess, CancellationToken ct)
    {
        var errors = new List<CollectorError>();
        var fieldMeta = new FieldMeta();
        try
        {
            // Always returns a FieldMeta, possibly partly filled, together with its errors instead
            // of throwing, except on cancellation of ct.
            var app = await appWrapper.GetAppAsync();
            // WaitAsync turns an overrun of timeout into a TimeoutException, which the dedicated
            // catch below handles.
            var field = await app.GetFieldDescriptionAsync(fieldName).WaitAsync(timeout, ct);
            fieldMeta.Name = field.Name;
            fieldMeta.Cardinal = (long)field.Cardinal;
            fieldMeta.IsHidden = field.IsHidden;
            // A field counts as system if the engine flags it or it carries the "$system" tag.
            fieldMeta.IsSystem = field.IsSystem || field.Tags.Contains("$system");
            fieldMeta.Tags = field.Tags;
            fieldMeta.ByteSize = (long)field.ByteSize;
            fieldMeta.Comment = field.Comment ?? string.Empty;
            fieldMeta.AlwaysOneSelected = field.AlwaysOneSelected;
            fieldMeta.IsDefinitionOnly = field.IsDefinitionOnly;
            fieldMeta.SrcTables = field.SrcTables;
            fieldMeta.IsNumeric = field.IsNumeric;

            // 20260224 - Get NxDimensionType and NumFormat
            try
            {
                // Kept in its own try so a failure here still returns the basic description
                // already filled in; the using disposes the fetched field object.
                using var appField = await app.GetAppFieldAsync(field.Name).WaitAsync(timeout, ct);
                var dimensionInfo = appField?.Layout?.ListObject?.DimensionInfo;
                // Falls back to numeric when any part of the layout chain is null.
                fieldMeta.NxDimensionType = dimensionInfo?.DimensionType ?? Qlik.Engine.NxDimensionType.NxDimTypeNumeric;
                fieldMeta.NumFormat = dimensionInfo?.NumFormat;
            }
            catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
            {
                errors.Add(ErrorCollector.CollectError(fieldMeta, $"Failed to collect dimension info for field '{fieldName}': {ex.Message}", ex, nameof(fieldMeta.Name)));
            }
            // Find takes the first grouping whose source matches; with no match the list is an
            // empty sequence, never null.
            fieldMeta.DerivedFieldNames = derivedFields.Find(x => x.SourceFieldName == field.Name)?.DerivedFieldNames ?? Enumerable.Empty<string>();

            // For section-access users, use reload metadata (Profiling.Size/DistinctValues) because
            // app.GetFieldDescriptionAsync returns -1 and 0 for size and cardinality in that case.
            if (hasSectionAccess && reloadMetadata != null)
            {
                // Matched on the requested name; without a matching reload entry the values from
                // the description stay.
                var fieldFromReload = reloadMetadata.Fields.FirstOrDefault(f => f.Name == fieldName);
                if (fieldFromReload != null)
                {
                    fieldMeta.ByteSize = fieldFromReload.ByteSize;
                    fieldMeta.Cardinal = fieldFromReload.Cardinal;
                }
            }
        }
        catch (TimeoutException tex)
        {
            // Falls back to the requested name so the result and error still identify the field
            // when the description never arrived.
            if (string.IsNullOrEmpty(fieldMeta.Name))
                fieldMeta.Name = fieldName;
            errors.Add(ErrorCollector.CollectError(fieldMeta, $"Field '{fieldName}' collection timeout exceeded {timeout.TotalSeconds} seconds", tex, nameof(fieldMeta.Name)));
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
        {
            if (string.IsNullOrEmpty(fieldMeta.Name))
                fieldMeta.Name = fieldName;
            errors.Add(ErrorCollector.CollectError(fieldMeta, $"Failed to collect field '{fieldName}' information. Error: {ex.Message}", ex, nameof(fieldMeta.Name)));
        }
        return (fieldMeta, errors);
    }

    private static async Task<IEnumerable<string>> GetCalculatedFieldNamesAsync(IAppWrapper appWrapper)
    {
        var result = new List<string>();
        var app = await appWrapper.GetAppAsync();
        // No timeout is applied here, unlike the per-field calls.
        var q = await app.GetTablesAndKeysAsync(new Qlik.Engine.Size(), new Qlik.Engine.Size(), 0, true);

        foreach (var t in q.Tr)
        {
            foreach (var f in t.Fields)
            {
                // Only field names from table records are taken; a field shared by several tables
                // is listed once because of the Distinct below.
                result.Add(f.Name);
            }
        }
        return result.Distinct();
    }
}
