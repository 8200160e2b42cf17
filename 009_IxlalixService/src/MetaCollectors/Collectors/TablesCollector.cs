using Qlik.Engine;
using Qlik.Sense.RestClient;
using Ixlalix.Service.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QlikAppMetada;

namespace Ixlalix.Service.MetaCollectors.Collectors;

/// <summary>
/// Collects metadata about table structures and relationships within Qlik Sense apps.
/// </summary>
public static class TablesCollector
{
    /// <summary>
    /// Collects metadata about tables in the Qlik Sense app, including table properties and field associations.
    /// </summary>
    /// <param name="app">The Qlik Sense app to collect metadata from.</param>
    /// <param name="timeout">Maximum time to allow for operation.</param>
    /// <param name="ct">Cancellation token for the operation.</param>
    /// <returns>A tuple containing table metadata and collector errors.</returns>
    public static async Task<(
        IEnumerable<TableMeta>,
        IEnumerable<CollectorError>)>
        CollectAsync(
            IApp app,
            TimeSpan timeout,
            AppReloadMetadata reloadMetadata,
            bool hasSectionAccess,
            CancellationToken ct)
    {
        var tables = new List<TableMeta>();
        var errors = new List<CollectorError>();

        GetTablesAndKeysResult tablesAndKeysResult;

        try
        {
            // Empty sizes and qFtf 0 ask only for table records, not cell data, which is enough
            // for names, counts and flags.
            tablesAndKeysResult = await app.GetTablesAndKeysAsync(
                           fieldTablesSize: new Qlik.Engine.Size(),
                           keyTablesSize: new Qlik.Engine.Size(),
                           qFtf: 0,
                           qIncludeSysVars: true,
                           qIncludeSrcTables: false,
                           qIncludeImplicit: false)
                           .WaitAsync(timeout, ct);

            // A null result is reported as an error instead of failing later when its table list
            // is read.
            if (tablesAndKeysResult is null)
            {
                errors.Add(ErrorCollector.CollectError(
                    name: "TablesCollector",
                    message: $"No tables and keys result found for the app.",
                    stage: CollectorStages.MetadataCollection));

                return (tables.AsEnumerable(), errors.AsEnumerable());
            }
        }
        catch (Exception ex)
        {
            errors.Add(ErrorCollector.CollectError(
                name: "TablesCollector",
                message: $"Error getting tables and keys: {ex.Message}",
                exception: ex,
                stage: CollectorStages.MetadataCollection));

            return (tables.AsEnumerable(), errors.AsEnumerable());
        }

        // Unlike TableFieldsCollector, a null Tr here throws outside the loop's try and is not
        // caught.
        foreach (var tableRecord in tablesAndKeysResult.Tr) // TableRecord is a DTO representing one table record in the TableAndKeysResult
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                var (table, tableErrors) = await Collect(
                    tableRecord: tableRecord,
                    appReloadMeta: reloadMetadata,
                    hasSectionAccess: hasSectionAccess);

                tables.Add(table);
                errors.AddRange(tableErrors);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown, which discards tables already gathered.
                throw;
            }
            catch (Exception ex)
            {
                errors.Add(ErrorCollector.CollectError(
                    name: "TablesCollector",
                    message: $"Error processing table: {ex.Message}",
                    exception: ex,
                    stage: CollectorStages.MetadataCollection));
            }
        }

        return (tables.AsEnumerable(), errors.AsEnumerable());
    }

    /// <summary>
    /// Collects metadata about a table record and optionally compares against reload metadata.
    /// </summary>
    /// <param name="tableRecord">Table record from Qlik associated with table metadata from 'Sense Repository API' with key 'tableName'.</param>
    /// <param name="appReloadMeta">Optional reload metadata for comparison.</param>
    /// <returns>A tuple containing collected table metadata and any collection errors.</returns>
    public static async Task<(TableMeta Table, IEnumerable<CollectorError> Errors)> Collect(
        TableRecord tableRecord,
        AppReloadMetadata appReloadMeta,
        bool hasSectionAccess)
    {
        var errors = new List<CollectorError>();
        var table = new TableMeta();

        try
        {
            table.Name = tableRecord.Name;
            table.NoOfRows = tableRecord.NoOfRows;
            table.NoOfFields = tableRecord.Fields.Count();

            table.IsDirectDiscovery = tableRecord.IsDirectDiscovery;
            table.Comment = tableRecord.Comment ?? string.Empty;
            table.IsSynthetic = tableRecord.IsSynthetic;
            table.IsLoose = tableRecord.Loose;

            // With section access, row and field counts are taken from reload metadata instead of
            // the table record.
            if (appReloadMeta is not null && hasSectionAccess)
            {
                // Number of rows and fields are taken from the app reload meta instead.
                var reloadTable = appReloadMeta.Tables.First(x => x.Name == tableRecord.Name);
                table.NoOfFields = reloadTable.NoOfFields;
                table.NoOfRows = reloadTable.NoOfRows;
            }

        }
        catch (Exception ex)
        {
            // The table is still returned with whatever fields were set before the failure.
            errors.Add(ErrorCollector.CollectError(
                name: "TablesCollector",
                message: $"Error collecting table metadata for ({tableRecord?.Name ?? "unknown"}). Result: {ex.Message}",
                exception: ex,
                stage: CollectorStages.TableMetadataCollection));
        }

        return (table, errors);
    }
}
