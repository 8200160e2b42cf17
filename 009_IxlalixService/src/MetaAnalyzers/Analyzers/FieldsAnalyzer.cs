/*
 * Derives storage and usage metadata for each field of a MetaModel in two passes. Analyze joins
 * table-field links with table row counts to compute symbol width, pointer bits, index bytes,
 * total bytes, key count and linked tables per field. AnalyzePost then marks fields as used or
 * always kept from a newline-separated keep list, builds a usage label, and copies the used flag
 * onto every table-field entry with that name. Errors are added to model.CollectorErrors instead
 * of being thrown, so a failure in one field does not stop the other fields in Analyze.
 */
using Ixlalix.Service.Helpers;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared;
using Ixlalix.Shared.Model.Meta;
using System.Text.RegularExpressions;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class FieldsAnalyzer
{
    public static void Analyze(MetaModel model, CancellationToken ct)
    {
        if (model?.Fields is null || model?.TableFields is null) return;

        try
        {
            // Pairs each table-field entry with its table's row count; entries whose table name
            // matches no table drop out of the join.
            var metaFields = from tf in model.TableFields
                             join t in model.Tables on tf.TableName equals t.Name
                             select new { Field = tf.FieldName, Rows = t.NoOfRows };

            // Totals rows per field name across all tables that hold it, which is the number of
            // index pointers the field needs.
            var metaFieldsGroup = from f in metaFields
                                  group f by f.Field into g
                                  select new { g.First().Field, Sum = g.Sum(x => x.Rows) };

            HashSet<string> fieldsWithNull = model.TableFields.Where(x => x.HasNull).Select(x => x.FieldName).ToHashSet();

            foreach (var field in model.Fields)
            {
                try
                {
                    ct.ThrowIfCancellationRequested();

                    field.SymbolWidth = field.Cardinal > 0 ? Math.Round((decimal)field.ByteSize / field.Cardinal, 2) : 0;
                    // A field with nulls in any table gets one extra value to encode.
                    var cardinal = fieldsWithNull.Contains(field.Name) ? field.Cardinal + 1 : field.Cardinal;
                    // Bits per pointer are log2 of the value count, rounded up, with a floor of 1;
                    // e.g. 1000 values gives 10 bits, and a single value gives 1 bit instead of 0.
                    field.PointerBits = cardinal > 0 ? (int)Math.Max(Math.Ceiling(Math.Log(cardinal, 2)), 1) : 0;
                    // Index size is bits times summed rows over 8, rounded up; e.g. 10 bits over
                    // 1,000,000 rows is 1,250,000 bytes. A field in no joined table sums to 0 rows
                    // and gets 0 bytes.
                    field.IndexBytes = (long)Math.Ceiling(field.PointerBits * (double)metaFieldsGroup.Where(x => x?.Field == field.Name).Select(x => x.Sum).FirstOrDefault() / 8d);
                    field.TotalBytes = field.ByteSize + field.IndexBytes;
                    field.KeyCount = model.TableFields.Count(x => x?.FieldName == field.Name && x.KeyType != Qlik.Engine.KeyType.NOT_KEY);
                    field.IncrementUseCount(field.KeyCount);
                    var tableNames = model.TableFields.Where(x => x?.FieldName == field.Name).Select(x => x.TableName);
                    field.Tables = model.Tables.Where(x => tableNames.Contains(x.Name)).ToList();
                    // update field IsSystem based on Tags
                    field.IsSystem |= field.Tags.Contains(Constants.Tags.SYSTEM_FIELD);
                } catch (Exception ex)
                {
                    // Records the failure against this field and moves on to the next one.
                    model.CollectorErrors.Add(ErrorCollector.CollectError(field, ex.Message, ex, nameof(FieldsAnalyzer)));
                }
            }
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FieldsAnalyzer), ex.Message, ex, nameof(FieldsAnalyzer)));
        }

    }

    public static void AnalyzePost(MetaModel model, string keepFieldsString, CancellationToken ct)
    {
        // Field names referenced by variables, expressions and dimensions, used later to label
        // each field's uses.
        var variableFields = model.Variables.SelectMany(x => x.Fields).Select(x => x.Name).ToList();
        var measureFields = model.AllExpressions.SelectMany(x => x.Fields).Select(x => x.Name).ToList();
        var dimensionFields = model.AllDimensions.SelectMany(x => x.Fields).Select(x => x.Name).ToList();

        try
        {
            // Each non-blank trimmed line is one entry: a field name, a wildcard pattern, or
            // "table:Name".
            var fieldsToKeep = keepFieldsString.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                

            // parse all tables for field names
            foreach (var tableSpec in fieldsToKeep.Where(x => x.StartsWith("table:", StringComparison.OrdinalIgnoreCase)).Select(x => x).ToList())
            {
                // Strips the six-character "table:" prefix and adds every field of that table,
                // matched case-insensitively, in place of the spec line.
                fieldsToKeep.AddRange(model.TableFields.Where(x => x.TableName.Equals(tableSpec[6..].Trim(), StringComparison.OrdinalIgnoreCase)).Select(x => x.FieldName));
                fieldsToKeep.Remove(tableSpec);
            }

            // LookUp in List<string> with wildcard support
            var fieldRegexs = fieldsToKeep.Where(x => x.Contains('*')).Select(x => {
                // Each * matches any run of non-space characters; the pattern is not anchored, so
                // "Sales*" also matches inside "Net Sales2023".
                var pattern = @"\b" + Regex.Escape(x).Replace(@"\*", @"\S*") + @"\b";
                return new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }
            ).ToList();
            var fieldNames = fieldsToKeep.Where(x => !x.Contains('*')).ToHashSet(StringComparer.OrdinalIgnoreCase);


            // A lookup yields an empty sequence for a missing name, so fields with no table
            // entries need no check.
            var allTableFieldsLookup = model.TableFields.ToLookup(x => x.FieldName, x => x);


            foreach (var field in model.Fields)
            {
                ct.ThrowIfCancellationRequested();

                field.AlwaysInUse = fieldNames.Contains(field.Name) || fieldRegexs.Any(p => p.IsMatch(field.Name));
                // A field counts as used if it has a use count or is on the keep list.
                field.IsUsed = field.UseCount > 0 || field.AlwaysInUse;

                // field uses
                field.Uses = CalculateUses(field, variableFields, measureFields, dimensionFields);

                var tfs = allTableFieldsLookup[field.Name];
                tfs.ToList().ForEach(x => x.IsUsed = field.IsUsed);
            }
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(AnalyzePost), ex.Message, ex, nameof(FieldsAnalyzer)));
        }
    }

    /// <summary>
    /// Builds a label such as "Key ~ Dimension" from case-sensitive name matches; it is empty when
    /// no use applies.
    /// </summary>
    private static string CalculateUses(Shared.Model.Extended.FieldMeta field, 
        List<string> variableFields, 
        List<string> measureFields, 
        List<string> dimensionFields)
    {
        List<string> uses = [];
        if (field.IsKey)
            uses.Add("Key");
        if (dimensionFields.Contains(field.Name))
            uses.Add("Dimension");
        if (measureFields.Contains(field.Name))
            uses.Add("Measure");
        if (variableFields.Contains(field.Name))
            uses.Add("Variable Value");
        return string.Join(" ~ ", uses);
        
    }
}
