/*
 * Comparison operators and And/Or logic for conditions, both written to JSON as member names
 * through JsonStringEnumConverter.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Configuration;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ComparisonOperator
{
    Equals,
    NotEquals,
    LessThan,
    GreaterThan,
    LessThanOrEqual,
    GreaterThanOrEqual,
    Contains,
    StartsWith,
    EndsWith,
    NotContains,
    NotStartsWith,
    NotEndsWith,
    IsEmpty,
    NotIsEmpty,
    /// <summary>
    /// Aliases reuse earlier values, so Equal equals Equals and IsNotEmpty equals NotIsEmpty.
    /// </summary>
    Equal = Equals,
    NotEqual = NotEquals,
    IsNullOrEmpty = IsEmpty,
    IsNotNullOrEmpty = NotIsEmpty,
    IsNotEmpty = NotIsEmpty
}

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ConditionLogic
{
    And,
    Or
}
