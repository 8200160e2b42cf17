/*
 * Classifies dimensions into five kinds, numbered 0 to 4. The other names are aliases: for
 * example, Field and Expression resolve to Named and Calculated.
 */
namespace Ixlalix.Shared.Enums;

public enum DimensionType
{
    Named,
    Calculated,
    Missing,
    Conditional,
    Drilldown,
    DRILLDOWN = Drilldown,
    Simple = Named,
    SimpleDimension = Named,
    Field = Named,
    RegularField = Named,
    NormalDimension = Named,
    ComplexDimension = Calculated,
    Expression = Calculated,
    Invalid = Missing
}
