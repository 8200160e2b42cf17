/*
 * Builds a MemoryMeta summary of the model's table, field and row counts and sizes, and stores it
 * on model.Memory.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class MemoryMetaAnalyzer
{
    public static void Analyze(MetaModel model, CancellationToken ct)
    {
        MemoryMeta memory = new();
        try
        {
            memory.TableCount = model.Tables.Count;
            memory.FieldCount = model.Fields.Count;
            memory.RowCount = model.Tables.Sum(x => x.NoOfRows);
            memory.DataModelSize = model.StaticByteSize;
            memory.UserSize = model.Fields.Sum(x => x.Cardinal);
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError("MemoryAnalyzer", e.Message, e));
        }
        // The summary is assigned even after a failure, so model.Memory then keeps the totals set
        // before the error and defaults for the rest.
        model.Memory = memory;
    }

}
