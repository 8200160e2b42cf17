/*
 * Fills in derived properties on each master dimension of the model: dimension type, duplicate
 * flags, field cardinality, parsed expression data and usage count. Duplicate sets and the
 * field-cardinality lookup are built once before the loop. Only dimensions whose Grouping is N
 * take part in the duplicate checks, so other dimensions never get a duplicate flag set true. A
 * failure on one dimension is added to model.CollectorErrors and the loop moves on. A cancellation
 * is caught by the outer handler and recorded as a single error.
 */
using Newtonsoft.Json;
using Qlik.Sense.Client.Visualizations;
using Ixlalix.Service.MetaCollectors;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers
{
    public static class MasterDimensionAnalyzer
    {
        public static async Task Analyze(MetaModel model, CancellationToken ct)
        {
            if (model?.MasterDimensions == null)
                return;

            try
            {
                var clonedMasterDimList = model.MasterDimensions.Where(d => d.Grouping == DimensionGrouping.N).ToArray();

                // The key joins label and definition, so two dimensions both labelled "Year" with
                // the same definition string land here, but not if only one of the two matches.
                var dupesSet = clonedMasterDimList.GroupBy(d => d.Label + "_" + d.GetDefAsString()).Where(g => g.Count() > 1).SelectMany(g => g).ToHashSet();
                var dupeLabelSet = clonedMasterDimList.GroupBy(d => d.Label).Where(g => g.Count() > 1).SelectMany(g => g).ToHashSet();
                var dupeDefSet = clonedMasterDimList.GroupBy(d => d.GetDefAsString()).Where(g => g.Count() > 1).SelectMany(g => g).ToHashSet();

                // Grouping by name first keeps ToDictionary from throwing on repeated field names;
                // the first field's Cardinal wins.
                var cardinalForField = model.Fields.GroupBy(x => x.Name).ToDictionary(g => g.Key, g => g.Select(x => x.Cardinal).FirstOrDefault());

                foreach (var dim in model.MasterDimensions)
                {
                    ct.ThrowIfCancellationRequested();

                    try
                    {
                        dim.DimensionType = QlikAppUtility.GetDimensionType(dim.DefList);
                        dim.HasDuplicate = dupesSet.Contains(dim);
                        dim.HasDuplicateLabel = dupeLabelSet.Contains(dim);
                        dim.HasDuplicateDef = dupeDefSet.Contains(dim);
                        // Must run after DimensionType is set above, since the lookup checks it.
                        dim.Cardinal = TryGetCardinalForSingleFieldDimension(cardinalForField, dim);

                        if (dim.DimensionType == DimensionType.Expression)
                        {
                            await AnalyzerCommon.ParseExpression(dim, model);
                        }
                        else if (dim.DimensionType == DimensionType.Field)
                        {
                            var fields = dim.DefList; 
                            foreach (var def in fields)
                            {
                                // Each field definition is parsed in turn; afterwards Def and
                                // DefExpanded hold the last entry.
                                dim.Def = def;
                                dim.DefExpanded = dim.Def;
                                await AnalyzerCommon.ParseExpression(dim, model);
                            }
                        }
                        // Counts visualization dimensions that reference this LibraryId; null
                        // entries are skipped by the null-conditional.
                        dim.UseCount = model.VizObjectDimensions.Count(x => x?.LibraryId == dim.LibraryId);                        
                    }
                    catch (Exception ex)
                    {
                        model.CollectorErrors.Add(ErrorCollector.CollectError(dim, ex.Message, ex));
                    }
                }                
            }
            catch (Exception ex)
            {
                model.CollectorErrors.Add(ErrorCollector.CollectError("MasterDimensionAnalyzer analyze failed", ex.Message, ex));
            }
        }

        private static long TryGetCardinalForSingleFieldDimension(Dictionary<string, long> cardinalForField, MasterDimensionMeta dim)
        {
            // Returns -1 when the dimension is not a field dimension, when its definition list is
            // empty, or when the field name is not found.
            if (dim.DimensionType != DimensionType.Field || dim.DefList.Count <= 0)
                return -1;

            // Only the first definition is used, unquoted to match model field names.
            var qlikFieldRef = QlikAppUtility.UnQuoteFieldname(dim.DefList[0]);

            if (!cardinalForField.TryGetValue(qlikFieldRef, out var cardinal))
                return -1;

            return cardinal;
        }
    }
}
