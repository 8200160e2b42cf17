/*
 * Converts a metadata count into its view and places it in a ribbon bucket chosen from the count's
 * type name.
 */
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Shared.Mapping;

public static class MapMetaCountExt
{
    public static MetaCountView ToView(this MetaCount meta) => new()
    {
        FilteredCount = meta.FilteredCount,
        TotalCount = meta.TotalCount,
        Bucket = Bucket(meta)
    };

    /// <summary>
    /// Matching uses exact, case-sensitive type names. Four expression-related types share the
    /// Expressions bucket, and two dimension types share Dimensions. TableFieldMeta is listed
    /// explicitly and goes to NoBucket, while any unlisted name goes to Unmapped.
    /// </summary>
    private static RibbonBucket Bucket(MetaCount meta) => meta.Type switch
    {
        "ActionMeta" => RibbonBucket.Actions,
        "AnalysisFlag" => RibbonBucket.Flags,
        "BookmarkMeta" => RibbonBucket.Bookmarks,
        "CollectorError" => RibbonBucket.Errors,
        "ExpressionMetaBase" => RibbonBucket.Expressions,
        "FieldMeta" => RibbonBucket.Fields,
        "FunctionMeta" => RibbonBucket.Functions,
        "MasterDimensionMeta" => RibbonBucket.Dimensions,
        "MasterMeasureMeta" => RibbonBucket.Expressions,
        "ScriptMeta" => RibbonBucket.Script,
        "SheetMeta" => RibbonBucket.Sheets,
        "SheetExpressionMeta" => RibbonBucket.Expressions,
        "TableMeta" => RibbonBucket.Tables,
        "TableFieldMeta" => RibbonBucket.NoBucket,
        "VariableMeta" => RibbonBucket.Variables,
        "VizObjectMeta" => RibbonBucket.Viz,
        "VizObjectDimensionMeta" => RibbonBucket.Dimensions,
        "VizObjectExpressionMeta" => RibbonBucket.Expressions,
        _ => RibbonBucket.Unmapped
    };
}
