using Qlik.Engine;
using Ixlalix.Service.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors;

/// <summary>
/// Collects metadata about table fields within Qlik Sense apps, including field classifications and metrics.
/// </summary>
public static class TableFieldsCollector
{
    /// <summary>
    /// Collects metadata about table fields, including associations, distinct values, and field characteristics.
    /// </summary>
    /// <param name="app">The Qlik Sense app to collect metadata from.</param>
    /// <param name="timeout">Maximum time to wait for the tables and keys request.</param>
    /// <param name="ct">Cancellation token for the operation.</param>
    /// <returns>A tuple containing table field metadata and collector errors.</returns>
    public static async Task<(
        IEnumerable<TableFieldMeta>,
        IEnumerable<CollectorError>)>
        CollectAsync(
            IApp app,
            TimeSpan timeout,
            CancellationToken ct)
    {
        var errors = new List<CollectorError>();
        var tableFields = new List<TableFieldMeta>();

        // Both field and key tables are requested at 1000 by 1000 cells.
        var dataSize = new Qlik.Engine.Size { cx = 1000, cy = 1000 };
        GetTablesAndKeysResult tablesAndKeysResult;

        try
        {
            // The wait is bounded by timeout and ct.
            tablesAndKeysResult = await app.GetTablesAndKeysAsync(
                fieldTablesSize: dataSize,
                keyTablesSize: dataSize,
                qFtf: 1,
                qIncludeSysVars: true,
                qIncludeSrcTables: false,
                qIncludeImplicit: false).WaitAsync(timeout, ct);
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception ex)
        {
            errors.Add(ErrorCollector.CollectError(
                name: "TableFieldsCollector",
                message: $"Error getting tables and keys: {ex.Message}",
                exception: ex,
                stage: CollectorStages.MetadataCollection));
            // On failure the caller receives no fields and one error.
            return (tableFields.AsEnumerable(), errors.AsEnumerable());
        }

        // A null table list is treated as empty, so no fields are returned and no error is
        // recorded.
        foreach (var tableRecord in tablesAndKeysResult.Tr ?? Enumerable.Empty<TableRecord>())
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                // Collect handles its own field errors; this catch covers only failures outside
                // it.
                var (fields, fieldErrors) = Collect(app, tableRecord);

                tableFields.AddRange(fields);
                errors.AddRange(fieldErrors);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown, which discards fields already gathered.
                throw;
            }
            catch (Exception ex)
            {
                errors.Add(ErrorCollector.CollectError(
                    name: "TableFieldsCollector",
                    message: $"Error processing table: {ex.Message}",
                    exception: ex,
                    stage: CollectorStages.MetadataCollection));
            }
        }

        return (tableFields.AsEnumerable(), errors.AsEnumerable());
    }

    /// <summary>
    /// Collects field metadata from a table record, including key types, data density, and field characteristics.
    /// </summary>
    /// <param name="app">The Qlik Sense app containing the table.</param>
    /// <param name="tableRecord">Table record to collect field metadata from.</param>
    /// <returns>A tuple containing collected table field metadata and any collection errors.</returns>
    public static (
        IEnumerable<TableFieldMeta> TableFields,
        IEnumerable<CollectorError> Errors)
        Collect(
            IApp app,
            TableRecord tableRecord)
    {
        ITableFieldMetaBase? tableField;
        var errors = new List<CollectorError>();
        var tableFields = new List<TableFieldMeta>();

        try
        {
            foreach (var f in tableRecord.Fields)
            {
                tableField = new TableFieldMeta();
                try
                {
                    // MetaName joins table and field with "--", for example table Orders and field
                    // Id give "Orders--Id".
                    tableField.MetaName = tableRecord.Name + "--" + f.Name;
                    tableField.TableName = tableRecord.Name;
                    tableField.FieldName = f.Name;
                    tableField.KeyType = f.KeyType;
                    tableField.SubsetRatio = f.SubsetRatio;
                    tableField.InformationDensity = f.InformationDensity;
                    tableField.HasDuplicates = f.HasDuplicates;
                    tableField.HasNull = f.HasNull;
                    // Field names starting with "$" count as synthetic; this is the only rule
                    // applied here.
                    tableField.IsSynthetic = f.Name.StartsWith("$", StringComparison.InvariantCultureIgnoreCase);
                    tableField.NonNulls = f.nNonNulls;
                    tableField.PresentDistinctValues = f.nPresentDistinctValues;
                    tableField.TotalDistinctValues = f.nTotalDistinctValues;
                    tableField.IsFieldOnTheFly = f.IsFieldOnTheFly;
                }
                catch (Exception ex)
                {
                    // A failure partway through leaves earlier properties set and later ones at
                    // their defaults.
                    errors.Add(ErrorCollector.CollectError(
                        item: tableField,
                        message: $"Error collecting table field metadata for ({tableField.MetaName ?? "unknown ID"}). Result: {ex.Message}",
                        exception: ex,
                        stage: CollectorStages.TableFieldCollection));
                }

                // The field is added even after an error, so the result has one entry per field,
                // some of them partial.
                tableFields.Add((tableField as TableFieldMeta)!);
            }
        }
        catch (Exception ex)
        {
            // A failure while enumerating fields keeps the fields already added and records one
            // table-level error.
            errors.Add(ErrorCollector.CollectError(
                name: "TableFieldsCollector",
                message: $"Error collecting table field metadata. Result: {ex.Message}",
                exception: ex,
                stage: CollectorStages.TableFieldCollection));
        }

        return (tableFields, errors);
    }
}
