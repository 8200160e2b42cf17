using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended;

/// <summary>
/// Serialized by name; CustomFlag and the members after it are placed out of alphabetical order, so
/// adding members at the end keeps integer values stable.
/// </summary>
[JsonConverter(typeof(Converters.EnumConvertor<AnalysisFlagType>))]
public enum AnalysisFlagType
{
    AutoNumberKey,
    BookmarkMissingField,
    CalculatedDimension,
    ConditionalAggregation,
    DataIslandExpression,
    DeprecatedObject,
    DimensionSyntaxError,
    DuplicateIdentifier,
    ExpressionMatchingMeasure,
    ExpressionSyntaxError,
    GeneralError,
    KeyInExpression,
    MasterDimDuplicate,
    MasterDimDuplicateDef,
    MasterDimDuplicateLabel,
    MasterMeasDuplicate,
    MasterMeasDuplicateLabel,
    MasterMeasDuplicateDef,
    MissingActionTarget,
    MissingExtension,
    MissingKeyValue,
    MissingMasterDimension,
    MissingMasterMeasure,
    MissingMasterViz,
    MissingTheme,
    MultiTableExpression,
    NoAppThumbnail,
    NullField,
    OuterJoinTables,
    ParseError,
    RepeatingExpression,
    SubOptimalNumericStorage,
    SyntheticKeyField,
    SyntheticKeyTable,
    TableFieldsUnused,
    UnrecognizedName,
    UnusedField,
    ZeroRowTable,
    CustomFlag,  // Custom flag type for user-defined rules
    CircularReference,
    HoldingUnusedField
}
