/*
 * Holds the parts of one parsed function call: its name, its type, a count of conditional
 * aggregations, identifiers, typed parameters, aggregation keywords and an optional meta
 * reference. The lists start empty, not null. RefMetaId is the only member that can be set after
 * construction.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Expression;

public class FunctionCall
{
    public string FunctionName { get; init; }
    public string FunctionType { get; init; }
    public int ConditionalAggregationCount { get; init; }
    public List<string> Identifiers { get; init; } = new();
    public List<Parameter> Parameters { get; init; } = new();
    public List<Keyword> Keywords { get; init; } = new();
    public MetaId? RefMetaId { get; set; }

    public readonly struct Parameter
    {
        public string Type { get; init; }
        public string Name { get; init; }
    }

    public enum Keyword
    {
        Total,
        Distinct,
        All,
        Unknown
    }
}
