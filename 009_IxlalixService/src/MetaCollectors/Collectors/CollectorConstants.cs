/*
 * Holds string names the collectors attach to their errors. Every value but CAT_COLLECTOR_ERROR
 * comes from nameof, so it equals its own member name; for example,
 * CollectorStages.TableFieldCollection is "TableFieldCollection", and renaming such a member
 * changes the text it writes. CAT_COLLECTOR_ERROR is a literal, "CollectorError", and keeps its
 * value if the member is renamed.
 */
namespace Ixlalix.Service.MetaCollectors.Collectors;

/// <summary>
/// Names the collectors give their errors: the object name, stage, level and category.
/// </summary>
public static class CollectorNames
{
    public const string FieldsCollector = nameof(FieldsCollector);
    public const string KeysCollector = nameof(KeysCollector);
}

public static class CollectorStages
{
    public const string MetadataCollection = nameof(MetadataCollection);
    public const string SheetMetadataCollection = nameof(SheetMetadataCollection);
    public const string TableMetadataCollection = nameof(TableMetadataCollection);
    public const string TableFieldCollection = nameof(TableFieldCollection);
}

public static class ErrorLevel
{
    public const string Error = nameof(Error);
    public const string Fatal = nameof(Fatal);
}

public static class IxlalixErrorMessages
{
    public const string CAT_COLLECTOR_ERROR = "CollectorError";
}

public static class Meta
{
    public const string BookmarkList = nameof(BookmarkList);
    public const string CalcTimes = nameof(CalcTimes);
    public const string SearchExpression = nameof(SearchExpression);
}

public static class QlikSense
{
    public const string CalculatedFields = nameof(CalculatedFields);
}
