/*
 * Scans an already populated meta model of an app and raises analysis flags through
 * FlagBuilder.CreateFlag. The checks cover the app itself, bookmarks, tables and fields, variables
 * and name clashes, master dimensions and measures, expressions, and visualization objects.
 * SetFlags runs the category passes in a fixed order and then links every flag in
 * model.AnalysisFlags to its referenced object through parent and child meta ids. Each pass checks
 * for cancellation first. Most passes return early with a collected error when a collection they
 * need is null, and they catch their own exceptions into model.CollectorErrors so that later
 * passes still run.
 */
using System.Diagnostics;
using Qlik.Engine;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Syntax;
using DimensionType = Ixlalix.Shared.Enums.DimensionType;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

/// <summary>
/// Analyzes various meta objects for flags
/// </summary>
public static class FlagsAnalyzer
{
    // Helper class declaration
    private class FieldUseCounter
    {
        public string Name { get; set; }
        public int UseCount { get; set; }

        /// <summary>
        /// Renders a counter for a field named Sales with 3 uses as "Sales:3".
        /// </summary>
        public override string ToString()
        {
            return $"{Name}:{UseCount}";
        }
    }

    /// <summary>
    /// Flag all items relevant for meta model
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="projectProperties">ProjectProperty</param>
    /// <param name="ct"></param>
    public static void SetFlags(MetaModel model, ProjectProperties projectProperties, CancellationToken ct)
    {
        // FlagApp has no try of its own, and each pass checks for cancellation before its inner
        // try. An exception there, including OperationCanceledException, lands in the catch below,
        // which skips all remaining passes and the linking loop.
        try
        {
            // The passes only read the model and add flags. The linking loop has to come after all
            // of them so that it sees every flag they created.
            FlagApp(model, ct);
            FlagBookmarks(model, ct);
            FlagFields(model, ct);
            FlagVariables(model, ct);
            FlagDimensions(model, ct);

            FlagMeasures(model, projectProperties, ct);
            FlagVizObjects(model, ct);

            // Gives each flag two-way links: the referenced object's meta id lists the flag as a
            // child, and the flag lists that object as a parent. IgnoredField and KeyCollision
            // flags already got extra links to fields or tables inside FlagFields, so they can end
            // up with several parents.
            foreach (var flag in model.AnalysisFlags)
            {
                flag.RefObject.MetaId.ChildMetaIds.Add(flag.MetaId);
                flag.MetaId.ParentMetaIds.Add(flag.RefObject.MetaId);
            }
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagsAnalyzer), e.Message, e, nameof(FlagsAnalyzer)));
        }
    }

    /// <summary>
    /// Evaluates the meta app object
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="ct"></param>
    private static void FlagApp(MetaModel model, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        // An exact, case-sensitive match on the default thumbnail path counts as "no custom
        // thumbnail". Any other value, including null, is not flagged.
        if (model.AppInfo.Thumbnail == "/assets/img/thumbnail/default.png")
        {
            FlagBuilder.CreateFlag(AnalysisFlagType.MissingThumbnail, model.AppInfo, model);
        }

        if (model.AppInfo.ThemeIsMissing)
        {
            // CreateFlag returns a list of the flags it made, so the missing theme name can be
            // attached to each one as detail.
            FlagBuilder.CreateFlag(AnalysisFlagType.MissingTheme, model.AppInfo, model)
                .ForEach(x => x.DetailStrings.Add(model.AppInfo.Theme));
        }

        if (model.AppInfo.HasCircularReference)
        {
            FlagBuilder.CreateFlag(AnalysisFlagType.CircularReference, model.AppInfo, model);
        }
    }

    /// <summary>
    /// Evaluates the meta bookmark object
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="ct"></param>
    private static void FlagBookmarks(MetaModel model, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        try
        {
            foreach (var bookmark in model.Bookmarks)
            {
                // A null bookmark or a null SelectionFields list falls back to an empty sequence,
                // so it produces no flags and no exception.
                foreach (var fieldName in bookmark?.SelectionFields ?? Enumerable.Empty<string>())
                {
                    // Leaves out calculated dimensions from check (started with '=')
                    if (string.IsNullOrEmpty(fieldName) || fieldName.StartsWith('=') || model.Fields.Any(x => x.Name == fieldName))
                    {
                        continue;
                    }

                    // Checks too if a field name resembles one or more from the derived fields collection
                    if (model.DerivedFields
                        .SelectMany(x => x.DerivedFieldNames)
                        .Any(x => x == fieldName))
                    {
                        continue;
                    }

                    // Creates one flag per unresolved name per bookmark. A bookmark selecting two
                    // missing fields therefore gets two flags, each carrying its own field name as
                    // detail.
                    FlagBuilder.CreateFlag(AnalysisFlagType.MissingFieldReference, [bookmark], model).ForEach(x => x.DetailStrings.Add(fieldName));
                }
            }
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagBookmarks), e.Message, e, nameof(FlagBookmarks)));
        }
    }

    /// <summary>
    /// Evaluates the meta field object
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="ct"></param>
    private static void FlagFields(MetaModel model, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        // Unable to check flags if either data is missing

        if (model.Tables == null || model.TableFields == null)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagFields), Constants.TableModelMissing, null, nameof(FlagFields)));
            return;
        }

        try
        {
            // Empty tables
            FlagBuilder
                .CreateFlag(AnalysisFlagType.EmptyTables, model.Tables.Where(x => x?.NoOfRows == 0), model);


            // Synthetic tables
            FlagBuilder.CreateFlag(AnalysisFlagType.SyntheticTable, model.Tables.Where(x => x?.IsSynthetic ?? false), model);

            // Islands
            FlagBuilder.CreateFlag(AnalysisFlagType.IslandTable, model.Tables.Where(x => x.NonKeyUseCount == 0 && x.KeyCount <= 1 || x.KeyCount == 1 && !x.TableFields.Exists(y => y.KeyType==KeyType.NOT_KEY && y.IsUsed)), model)
                .ForEach(flag =>
                {
                    // The impact is the table's total bytes, and the same number is stored as a
                    // digits-only detail string.
                    flag.Impact = ((TableMeta)flag.RefObject).TotalBytes;
                    flag.DetailStrings.Add(flag.Impact.ToString("D"));
                });

            // Ignored fields
            // Fields with any of these conditions will be checked for total ignored (only field with max one table connection and no cohort will be flagged)
            FlagBuilder.CreateFlag(AnalysisFlagType.IgnoredField, model.TableFields
                    .Where(x => x is { KeyType: KeyType.NOT_KEY } and { SubsetRatio: < 1 } and { IsSynthetic: false }), model)
                .ForEach(flag =>
                {
                    flag.DetailStrings.Add(flag.RefMetaName);

                    // Add cohorts?
                    var field = model.Fields.Where(field => field?.Name == (((TableFieldMeta)flag.RefObject).FieldName))
                        .SingleOrDefault();
                    if (field != null)
                    {
                        // Besides the link SetFlags adds to the table field, the flag is also
                        // attached to the model-level field so that it shows up there.
                        field.Flags?.Add(flag);
                        field.MetaId.ChildMetaIds?.Add(flag.MetaId);
                        flag.MetaId.ParentMetaIds?.Add(field.MetaId);
                    }

                    // The cohort gains the meta id of every table field carrying the same field
                    // name, across all tables. The Distinct below removes ids that were added more
                    // than once.
                    flag.RefCohort.AddRange(model.TableFields.Where(meta => meta?.FieldName == (flag?.RefObject as TableFieldMeta)?.FieldName)
                        .Select(y => y?.MetaId));

                    flag.RefCohort = flag.RefCohort?.Distinct().ToList();

                    // As with fields, a duplicate table name makes SingleOrDefault throw and
                    // aborts the rest of this pass.
                    var table = model.Tables.Where(table => table?.Name == (((TableFieldMeta)flag.RefObject).TableName))
                        .SingleOrDefault();
                    if (table != null)
                    {
                        table.Flags?.Add(flag);
                        table.MetaId.ChildMetaIds?.Add(flag.MetaId);
                        flag.MetaId.ParentMetaIds?.Add(table.MetaId);
                    }

                });

            // Key Collision
            var links = model.TableFields
                .Where(tableField => !tableField.IsSynthetic && tableField.KeyType != KeyType.NOT_KEY && tableField.Cardinality == "Non-Unique" && tableField.TableFieldCount > 1)
                .GroupBy(tableField => tableField.FieldName)
                .OrderBy(link => link.Key)
                .Where(x => x.Count() > 1);

            foreach (var link in links)
            {
                FlagBuilder.CreateFlag(AnalysisFlagType.KeyCollision, link, model).ForEach(flag =>
                {
                    // Store table names that are the colliding elements
                    flag.DetailStrings.Add(string.Join("#", link.Select(x => x.TableName)));

                    // Add cohorts
                    foreach (var metaId in flag.RefCohort)
                    {
                        var table = model.Tables.Where(table => table?.Name == (model.TableFields.Where(x => x?.MetaId == metaId)
                                .SingleOrDefault()?.TableName))
                            .SingleOrDefault();

                        if (table != null)
                        {
                            table.Flags?.Add(flag);
                            table.MetaId.ChildMetaIds?.Add(flag.MetaId);
                            flag.MetaId.ParentMetaIds?.Add(table.MetaId);
                        }
                    }
                });
            }
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagFields), e.Message, e, nameof(FlagFields)));
        }
    }

    /// <summary>
    /// Evaluates the meta variable object
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="ct"></param>
    private static void FlagVariables(MetaModel model, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        // Unable to check flags if either data is missing

        if (model.Fields == null || model.MasterMeasures == null || model.Variables == null)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagVariables), Constants.TableModelMissing, null, nameof(FlagVariables)));
            return;
        }

        try
        {
            // Only fields whose IsUsed is exactly false are flagged. Null entries give null, which
            // is not false. The impact is the field's total bytes.
            FlagBuilder.CreateFlag(AnalysisFlagType.UnusedFields, model.Fields.Where(x => x?.IsUsed == false), model)
                .ForEach(flag =>
                {
                    flag.Impact = ((FieldMeta)flag.RefObject).TotalBytes;
                    flag.DetailStrings.Add(flag.Impact.ToString("D"));
                });

            FlagBuilder.CreateFlag(AnalysisFlagType.LowCardinalityField, model.Fields.Where(x => x?.Cardinal == 0), model);

            // Redundant key use 
            FlagBuilder.CreateFlag(AnalysisFlagType.RedundantKeyUse, model.Fields.Where(x => x.IsKey && (x?.UseCount == x.KeyCount) && x.ByteSize > 0), model)
                .ForEach(flag =>
                {
                    flag.Impact = ((FieldMeta)flag.RefObject).ByteSize;
                    flag.DetailStrings.Add(flag.Impact.ToString("D"));
                });

            // Each name clash is checked from both sides, so a field and a measure with the same
            // name get a flag each. All clashes use the SameNameAsVariable type. Only the
            // field-side and variable-side flags carry the name and the two kinds as details.
            FlagBuilder.CreateFlag(AnalysisFlagType.SameNameAsVariable, model.Fields.Where(x => IsMeasureNameExisting(x.Name, model)), model)
                .ForEach(x => { x.DetailStrings.Add($"{((FieldMeta)x.RefObject).Name}"); x.DetailStrings.Add($"Field"); x.DetailStrings.Add($"Measure"); });

            // Master measures are compared by Label, not by Name, against field and variable
            // names.
            FlagBuilder.CreateFlag(AnalysisFlagType.SameNameAsVariable, model.MasterMeasures.Where(x => IsFieldNameExisting(x.Label, model)), model);
            FlagBuilder.CreateFlag(AnalysisFlagType.SameNameAsVariable, model.Fields.Where(x => IsVariableNameExisting(x.Name, model)), model)
                .ForEach(x => { x.DetailStrings.Add($"{((FieldMeta)x.RefObject).Name}"); x.DetailStrings.Add($"Field"); x.DetailStrings.Add($"Variable"); });

            FlagBuilder.CreateFlag(AnalysisFlagType.SameNameAsVariable, model.Variables.Where(x => IsFieldNameExisting(x.Name, model)), model);
            FlagBuilder.CreateFlag(AnalysisFlagType.SameNameAsVariable, model.Variables.Where(x => IsMeasureNameExisting(x.Name, model)), model)
                .ForEach(x => { x.DetailStrings.Add($"{((VariableMeta)x.RefObject).Name}"); x.DetailStrings.Add($"Variable"); x.DetailStrings.Add($"Measure"); });

            FlagBuilder.CreateFlag(AnalysisFlagType.SameNameAsVariable, model.MasterMeasures.Where(x => IsVariableNameExisting(x.Label, model)), model);

            // Calculated dimension missing from master dimension
            foreach (var expr in model.AllExpressions)
            {
                // Picks key fields whose matching identifier in this expression has InSet false.
                // If no identifier matches, Find returns null, null == false is false, and the
                // field is skipped.
                var cmd = expr.Fields.Where(f => f.IsKey && expr.ExpressionIdentifiers.Find(id => id.Identifier == f.Name)?.InSet == false)?.Select(x => x.Name);
                var fields = cmd;
                // One flag per expression lists all qualifying key field names, joined by commas.
                if (fields.Any())
                {
                    FlagBuilder.CreateFlag(AnalysisFlagType.CalculatedDimensionInExpression, expr, model)
                        .ForEach(x =>
                        {
                            x.DetailStrings.Add(string.Join(",", fields));
                        });
                }
            }

            // Unused master objects
            var masterFields = GetUnusedMasterObjectFields(model, ct);
            // An unused master measure gets one flag for each of its fields that is otherwise used
            // only by unused master objects. A measure with two such fields gets two flags.
            foreach (var mm in model.MasterMeasures.Where(x => !x.IsUsed))
            {
                foreach (var field in mm.Fields)
                {
                    if (masterFields.Contains(field.Name))
                    {
                        FlagBuilder.CreateFlag(AnalysisFlagType.UnusedMasterObjectUsedField, mm, model)
                            .ForEach(x =>
                            {
                                x.DetailStrings.Add("Measure");
                                x.DetailStrings.Add(field.Name);
                            });
                    }
                }
            }

            foreach (var md in model.MasterDimensions.Where(x => !x.IsUsed))
            {
                foreach (var field in md.Fields)
                {
                    if (masterFields.Contains(field.Name))
                    {
                        FlagBuilder.CreateFlag(AnalysisFlagType.UnusedMasterObjectUsedField, md, model)
                            .ForEach(x =>
                            {
                                x.DetailStrings.Add("Dimension");
                                x.DetailStrings.Add(field.Name);
                            });
                    }
                }
            }
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagVariables), e.Message, e, nameof(FlagVariables)));
        }
    }

    /// <summary>
    /// Finds fields whose whole use comes from unused master measures and dimensions. ToDictionary
    /// throws on duplicate field names, which ends FlagVariables through its catch.
    /// </summary>
    private static List<string> GetUnusedMasterObjectFields(MetaModel model, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        // Starts from the use count of each used field, leaving out fields marked AlwaysInUse,
        // which can never be reported.
        var fieldUsedCounts = model.Fields
            .Where(f => f.IsUsed && !f.AlwaysInUse)
            .ToDictionary(x => x.Name, x => x.UseCount);

        foreach (var mm in model.MasterMeasures.Where(x => !x.IsUsed))
        {
            foreach (var field in mm.Fields)
            {
                if (fieldUsedCounts.ContainsKey(field.Name))
                {
                    // Each reference from an unused master object removes one use. A field listed
                    // twice by the same measure is subtracted twice.
                    fieldUsedCounts[field.Name]--;
                }
            }
        }

        foreach (var md in model.MasterDimensions.Where(x => !x.IsUsed))
        {
            foreach (var field in md.Fields)
            {
                if (fieldUsedCounts.ContainsKey(field.Name))
                {
                    fieldUsedCounts[field.Name]--;
                }
            }
        }

        // Only an exact zero qualifies. For example, Sales with UseCount 2 referenced by two
        // unused master measures drops to 0 and is returned. If a chart also uses it, the count
        // stays at 1 and it is not returned.
        return fieldUsedCounts
            .Where(kvp => kvp.Value == 0)
            .Select(kvp => kvp.Key)
            .ToList();
    }


    /// <summary>
    /// Evaluate meta dimension object
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="ct"></param>
    private static void FlagDimensions(MetaModel model, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        // Master dimensions and visualization dimensions are both needed, so a missing collection
        // is recorded as an error instead.
        if (model.MasterDimensions == null || model.VizObjectDimensions == null)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagDimensions), Constants.TableModelMissing, null, nameof(FlagDimensions)));
            return;
        }

        try
        {
            FlagBuilder.CreateFlag(AnalysisFlagType.DuplicatedMasterDimension, model.MasterDimensions.Where(x => x.HasDuplicate), model);
            // A full duplicate takes precedence: items with HasDuplicate get only that flag, not
            // the label or definition variants. An item can still get both a label flag and a
            // definition flag.
            FlagBuilder.CreateFlag(AnalysisFlagType.DuplicatedMasterDimensionLabel, model.MasterDimensions.Where(x => x.HasDuplicateLabel && !x.HasDuplicate), model);
            FlagBuilder.CreateFlag(AnalysisFlagType.DuplicatedMasterDimensionDefinition, model.MasterDimensions.Where(x => x.HasDuplicateDef && !x.HasDuplicate), model);

            // Master dimensions report their whole check result list joined by '#'. Visualization
            // dimensions below report a single check result string.
            FlagBuilder.CreateFlag(AnalysisFlagType.DimensionSyntaxError, model.MasterDimensions.Where(x => x.HasSyntaxError), model)
              .ForEach(x => x.DetailStrings.Add(string.Join("#", ((MasterDimensionMeta)x.RefObject).CheckResultList)));

            FlagBuilder.CreateFlag(AnalysisFlagType.DimensionSyntaxError, model.VizObjectDimensions.Where(x => x.HasSyntaxError), model)
              .ForEach(x => x.DetailStrings.Add(((VizObjectDimensionMeta)x.RefObject).CheckResult));

            // A visualization dimension with a non-empty LibraryId that matches no master
            // dimension points to a deleted or missing library item. A null LibraryId throws here
            // and ends the pass.
            FlagBuilder.CreateFlag(AnalysisFlagType.VizObjectUsingMissingMasterDimension, model.VizObjectDimensions.Where(x => x.LibraryId.Length > 0)
                    .Where(x => !model.MasterDimensions.Any(mm => mm.LibraryId == x.LibraryId)), model)
                .ForEach(x =>
                {
                    x.DetailStrings.Add(((VizObjectDimensionMeta)x.RefObject).MetaLocation);
                    x.DetailStrings.Add(((VizObjectDimensionMeta)x.RefObject).LibraryId);
                });

            FlagBuilder.CreateFlag(AnalysisFlagType.IFInDimension, model.MasterDimensions.Where(x => x.DimensionType == DimensionType.Conditional), model);
            FlagBuilder.CreateFlag(AnalysisFlagType.IFInDimension, model.VizObjectDimensions.Where(x => x.DimensionType == DimensionType.Conditional), model);
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagDimensions), e.Message, e, nameof(FlagDimensions)));
        }
    }

    /// <summary>
    /// Evaluate meta expression objects
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="projectProperties"></param>
    /// <param name="ct"></param>
    private static void FlagMeasures(MetaModel model, ProjectProperties projectProperties, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        // Master measures and visualization expressions are both needed. AllExpressions and
        // SheetExpressions are not checked for null.
        if (model.MasterMeasures == null || model.VizObjectExpressions == null)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagMeasures), Constants.TableModelMissing, null, nameof(FlagMeasures)));
            return;
        }

        try
        {
            FlagBuilder.CreateFlag(AnalysisFlagType.DuplicatedMasterMeasure, model.MasterMeasures.Where(x => x.HasDuplicate), model);
            // Same precedence as for dimensions: a full duplicate suppresses the label-only and
            // definition-only flags.
            FlagBuilder.CreateFlag(AnalysisFlagType.DuplicatedMasterMeasureLabel, model.MasterMeasures.Where(x => x.HasDuplicateLabel && !x.HasDuplicate), model);
            FlagBuilder.CreateFlag(AnalysisFlagType.DuplicatedMasterMeasureDefinition, model.MasterMeasures.Where(x => x.HasDuplicateDef && !x.HasDuplicate), model);

            // A visualization expression with a MatchingMeasure repeats a master measure inline.
            // The measure's label becomes the detail, and its meta id joins the cohort.
            FlagBuilder.CreateFlag(AnalysisFlagType.UnlinkedMasterObject, model.VizObjectExpressions.Where(x => x.MatchingMeasure != null), model)
                .ForEach(x =>
                {
                    x.DetailStrings.Add(((VizObjectExpressionMeta)x.RefObject).MatchingMeasure.Label);
                    x.RefCohort.Add(((VizObjectExpressionMeta)x.RefObject).MatchingMeasure.MetaId);
                });

            // Minimum repeating expressions configurable threshold
            FlagBuilder.CreateFlag(AnalysisFlagType.RepeatingExpressions, model.VizObjectExpressions.Where(x => x.TwinCount > projectProperties.RepeatingExpressionThreshold && x.MatchingMeasure == null), model)
                .ForEach(x =>
                {
                    x.DetailStrings.Add(((VizObjectExpressionMeta)x.RefObject).TwinCount.ToString());
                });

            FlagBuilder.CreateFlag(AnalysisFlagType.GenericExpressionSyntaxError, model.AllExpressions.Where(x => x.CheckResult.Length > 0), model)
                .ForEach(x => x.DetailStrings.Add(((ExpressionMetaBase)x.RefObject).CheckResult));

            // Flags identifiers used inside set analysis that have no resolved meta id, except the
            // two data-edit table value types. The same predicate appears again in the detail
            // selector, so both copies must change together.
            FlagBuilder.CreateFlag(AnalysisFlagType.EditModeDataInToleratedMode, model.AllExpressions.Where(x => x.ExpressionIdentifiers.Any(eid => eid is { InSet: true, IdentifierMetaId: null } and
              { IdentifierType: not ExpressionIdentifier.Type.Data_Edit_Table_Old_Value and not ExpressionIdentifier.Type.Data_Edit_Table_Value})), model)
                .ForEach(x => x.DetailStrings.Add(string.Join(",", ((ExpressionMetaBase)x.RefObject).ExpressionIdentifiers.Where(eid =>
                        eid is { InSet: true, IdentifierMetaId: null } and
                        { IdentifierType: not ExpressionIdentifier.Type.Data_Edit_Table_Old_Value and not ExpressionIdentifier.Type.Data_Edit_Table_Value} )
                    .Select(id => id.Identifier)))
                );

            // Legacy theme label functions
            FlagBuilder.CreateFlag(AnalysisFlagType.LegacyThemeLabelFunctions, (model.AllExpressions.Where(x => x.ParsedElements.DefParsingStrategy == ParsingStrategy.SqRvFunction || x.ParsedElements.ExpandedDefParsingStrategy == ParsingStrategy.SqRvFunction)), model)
                .ForEach(x => x.DetailStrings.Add(CutoffString(((ExpressionMetaBase)x.RefObject).ParsedElements.ParseIssues)));

            // Multi table flag
            foreach (var expr in model.VizObjectExpressions.Union<IParsableExpression>(model.MasterMeasures).Union(model.SheetExpressions))
            {
                var multiTable = 0;
                // Only aggregation calls without a table reference parameter count. For each call,
                // the number of distinct tables over its non-key fields is computed, and the
                // largest count across calls is kept.
                foreach (var call in expr.ParsedElements.FunctionCalls)
                {
                    if (call.FunctionType != "Aggregation")
                    {
                        continue;
                    }

                    if (!call.Parameters.Any(x => x.Type == "Table Reference"))
                    {
                        multiTable = Math.Max(GetDistinctTableCount(call.Identifiers, model), multiTable);
                    }
                }

                // For example, Sum(Price*Qty) with Price in Orders and Qty in OrderLines gives 2
                // and is flagged with the details "2" and "#". Sum(Price)+Sum(Qty) gives 1 per
                // call and is not flagged.
                if (multiTable > 1)
                {
                    FlagBuilder.CreateFlag(AnalysisFlagType.MultiTableReferenceNeeded, expr as IMetaBase, model)
                        .ForEach(x =>
                        {
                            x.DetailStrings.Add(multiTable.ToString());
                            x.DetailStrings.Add("#");
                        });

                }
            }

            // Island tables in expressions
            FlagBuilder.CreateFlag(AnalysisFlagType.IslandTablesInExpression, model.AllExpressions.Where(x => x.Fields.Any(f => f.IsIslandTable)), model)
                .ForEach(x => x.DetailStrings.Add(string.Join(",", ((ExpressionMetaBase)x.RefObject).Fields.Where(o => o.IsIslandTable)
                                                        .Select(p => p.Name.InDoubleQuotes()))));

            // Unlinked objects
            FlagBuilder.CreateFlag(AnalysisFlagType.VizObjectUsingMissingMasterMeasure, model.VizObjectExpressions.Where(x => x.LibraryId.Length > 0)
                    .Where(x => !model.MasterMeasures.Any(mm => mm.LibraryId == x.LibraryId)), model)
                .ForEach(x =>
                {
                    x.DetailStrings.Add(((VizObjectExpressionMeta)x.RefObject).MetaLocation);
                    x.DetailStrings.Add(((ExpressionMetaBase)x.RefObject).LibraryId);
                });

            // A single function call holding more than one conditional aggregation is enough to
            // flag the expression.
            FlagBuilder.CreateFlag(AnalysisFlagType.IFInMeasure, model.AllExpressions.Where(x => x.ParsedElements.FunctionCalls.Any(func => func.ConditionalAggregationCount > 1)), model);
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagMeasures), e.Message, e, nameof(FlagMeasures)));
        }
    }

    /// <summary>
    /// Evaluate meta object visualization objects
    /// </summary>
    /// <param name="model">Meta model</param>
    /// <param name="ct"></param>
    private static void FlagVizObjects(MetaModel model, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        if (model.VizObjects == null)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagVizObjects), Constants.TableModelMissing, null, nameof(FlagVizObjects)));
            return;
        }

        try
        {
            // Null entries count as not missing an extension. The detail is the object's name
            // followed by its type.
            FlagBuilder.CreateFlag(AnalysisFlagType.VizObjectMissingExtensions,
                    model.VizObjects.Where(x => (x?.IsExtensionMissing ?? false)), model)
                .ForEach(flag =>
                {
                    flag.DetailStrings.Add(flag.RefMetaName);
                    flag.DetailStrings.Add(((VizObjectMeta)flag.RefObject).Type);
                });

            FlagBuilder.CreateFlag(AnalysisFlagType.VizObjectUsingMissingMasterVisualization, model.VizObjects.Where(x => x.IsMasterVisualizationMissing), model)
                .ForEach(x => x.DetailStrings.Add(((VizObjectMeta)x.RefObject).Error));

            // Visual Objects with deprecated visualization properties
            var deprecatedTypes = new[]
            {
                "tablebox", "pivot-table", "listbox", "combinedchart", "map", "piechart",
                "LineGraph", "scatterplot"
            };

            FlagBuilder.CreateFlag(AnalysisFlagType.VizObjectWithDeprecatedVisualizations, model.VizObjects.Where(x => deprecatedTypes.Contains(x.Type)), model)
                .ForEach(x => x.DetailStrings.Add(((VizObjectMeta)x.RefObject).Type));
        }
        catch (Exception e)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(FlagVizObjects), e.Message, e, nameof(FlagVizObjects)));
        }
    }

    /// <summary>
    /// Null entries are skipped. Each call scans the full collection, so the clash checks above
    /// cost items times collection size.
    /// </summary>
    private static bool IsVariableNameExisting(string name, MetaModel model)
    {
        return model.Variables.Any(x => x?.Name == name);
    }

    private static bool IsMeasureNameExisting(string name, MetaModel model)
    {
        return model.MasterMeasures.Any(x => x?.Label == name);
    }

    private static bool IsFieldNameExisting(string name, MetaModel model)
    {
        return model.Fields.Any(x => x?.Name == name);
    }

    /// <summary>
    /// Cuts the text at the first "---" and, if there is none, at the first "Located". For example,
    /// "Bad call --- at pos 4" becomes "Bad call ". Text with neither marker is returned unchanged.
    /// </summary>
    private static string CutoffString(string str)
    {
        var index = str.IndexOf("---");
        if (index > -1)
            return str.Substring(0, index);

        index = str.IndexOf("Located");
        return index > -1 ? str.Substring(0, index) : str;
    }

    /// <summary>
    /// Counts the tables in which any of the named fields appears as a non-key field. A field
    /// present only as a key adds no table. For example, Price in Orders and Qty in OrderLines give
    /// 2.
    /// </summary>
    private static int GetDistinctTableCount(IEnumerable<string> fieldnames, MetaModel model)
    {
        // Get all TableFieldMeta objects for the given fieldnames
        var matchingTableFields = model.TableFields
            .Where(x => fieldnames.Contains(x.FieldName) && x?.KeyType == KeyType.NOT_KEY);

        // Extract distinct table names
        var distinctTableNames = matchingTableFields
            .Select(x => x.TableName)
            .Distinct();

        return distinctTableNames.Count();
    }
}
