/*
 * Eleven analysis flag levels, valued 0 to 10 from Info to Optimization, serialized through
 * EnumConvertor.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended;
[JsonConverter(typeof(Converters.EnumConvertor<AnalysisFlagLevel>))]
public enum AnalysisFlagLevel
{
    Info,
    Warning,
    Error,
    Caution,
    Critical,
    Major,
    Minor,
    Low,
    Debug,
    Opportunity,
    Optimization
}
