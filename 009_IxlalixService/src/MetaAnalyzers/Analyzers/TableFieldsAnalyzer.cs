/*
 * Derives each table field's cardinality label, its system flag and the field count of its table
 * from the model's fields and tables.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class TableFieldsAnalyzer
{

    public static void Analyze(MetaModel model, CancellationToken ct)
    {
        if (model.TableFields == null)
        {
            return;
        }

        var tableLookup = model.Tables.ToLookup(x => x.Name, x => x.NoOfFields);
        foreach (TableFieldMeta tableField in model.TableFields)
        {
            ct.ThrowIfCancellationRequested();
            try
            {
                // Ten distinct values with duplicates and a null give "Non-Unique+Null". Zero
                // distinct values give "Empty" whatever the other flags say.
                tableField.Cardinality = tableField.TotalDistinctValues == 0 ? "Empty" : (tableField.HasDuplicates ? "Non-Unique" : "Unique") + (tableField.HasNull ? "+Null" : "");
                // When no field has this name, IsSystem falls back to false.
                tableField.IsSystem = model.Fields.FirstOrDefault(x => x.Name == tableField.FieldName)?.IsSystem ?? false;
                // An unknown table name yields an empty group, so the count falls back to the
                // default value. With duplicate table names, the first table's count is used.
                tableField.TableFieldCount = tableLookup[tableField.TableName].FirstOrDefault();
            }
            catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(tableField, e.Message, e)); }
        }
    }

}
