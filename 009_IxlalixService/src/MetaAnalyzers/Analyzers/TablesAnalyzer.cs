/*
 * Fills in per-table storage and key statistics on a MetaModel and flags the fields that belong to
 * tables with no key fields. Two joins of table-field pairs against fields, grouped by table name,
 * give each table two sums: its pointer bits and its non-key use counts. Each table then takes
 * those sums, its own field list and its key count. Island flags on fields are set after the loop,
 * and errors go to model.CollectorErrors as "yellow", either per table or for the whole pass.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class TablesAnalyzer
{
    public static void Analyze(MetaModel model, CancellationToken ct)
    {
        if (model.TableFields == null || model.Tables == null)
        {
            return;
        }

        try
        {
            // Calculate RowPointerBits for each table - the number of bits needed per row in association tables for linking the individual tables.
            var bitsPerRow = model.TableFields
                .Join(model.Fields, tf => tf.FieldName, f => f.Name, (tf, f) => new { Table = tf.TableName, Bits = f.PointerBits })
                .GroupBy(t => t.Table)
                .Select(g => new { Table = g.First().Table, Sum = g.Sum(x => x.Bits) });
            // For each field joined to a table, this sums UseCount minus KeyCount, and the result
            // is stored as the table's NonKeyUseCount.
            var totalBitsNeeded = model.TableFields
                .Join(model.Fields, tf => tf.FieldName, f => f.Name, (tf, f) => new { Table = tf.TableName, Bits = (f.UseCount - f.KeyCount) })
                .GroupBy(t => t.Table)
                .Select(g => new { Table = g.First().Table, Sum = g.Sum(x => x.Bits) });
            foreach (TableMeta obj in model.Tables)
            {
                ct.ThrowIfCancellationRequested();
                try
                {
                    // bitsPerRow is a deferred query, so the join and grouping are evaluated again
                    // for every table looked up here.
                    obj.RowPointerBits = bitsPerRow.Where(x => x?.Table == obj.Name).Select(x => x.Sum).FirstOrDefault();
                    if (obj.RowPointerBits != null)
                    {
                        // This converts bits to whole bytes, rounding up. For example, 13 bits per
                        // row times 1,000 rows is 13,000 bits, which gives 1,625 bytes; 13 bits
                        // times 3 rows is 39 bits, which rounds up from 4.875 to 5 bytes.
                        obj.TotalBytes = (long)Math.Ceiling((decimal)(obj.RowPointerBits * obj.NoOfRows) / 8);
                    }
                    obj.NonKeyUseCount = totalBitsNeeded.Where(x => x?.Table == obj.Name).Select(x => x.Sum).FirstOrDefault();

                    obj.TableFields = model.TableFields.Where(x => x?.TableName == obj.Name).ToList();
                    obj.KeyCount = obj.TableFields.Count(x => x.KeyType != Qlik.Engine.KeyType.NOT_KEY);
                    // A table with no key fields counts as an island only when the model holds
                    // more than one table, so a single-table model is never flagged.
                    obj.IsIsland = obj.KeyCount == 0 && model.Tables.Count > 1;
                }
                catch (Exception ex)
                {
                    model.CollectorErrors.Add(ErrorCollector.CollectError(obj, ex.Message, ex, "yellow"));
                }
            }
            // This has to run after the loop because it reads IsIsland for every table; fields are
            // matched to island tables by name only.
            var islandTablenames = model.Tables.Where(x => x.IsIsland).Select(x => x.Name);
            var islandFieldnames = model.TableFields.Where(x => islandTablenames.Contains(x.TableName)).Select(x => x.FieldName);
            var islandFields = model.Fields.Where(x => islandFieldnames.Contains(x.Name));
            islandFields.ToList().ForEach(x => x.IsIslandTable = true);
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError("tableanalyzer", ex.Message, ex, "yellow"));
        }
    }
}
