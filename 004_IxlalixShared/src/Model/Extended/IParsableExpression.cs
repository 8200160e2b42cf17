/*
 * Contract for a parsable expression: raw and expanded definitions, each with a colored form, and
 * the check result. It also lists the fields, master measures, variables and functions it refers
 * to, its parsed elements, a twin count and its identifiers.
 */
using Ixlalix.Shared.Model.Syntax;
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Extended;

public interface IParsableExpression
{
    string Def { get; set; }
    string DefColored { get; set; }
    string DefExpanded { get; set; }
    string DefExpandedColored { get; set; }
    string CheckResult { get; set; }
    List<FieldMeta> Fields { get; set; }
    List<MasterMeasureMeta> Measures { get; set; }
    List<VariableMeta> Variables { get; set; }
    List<FunctionMeta> Functions { get; set; }
    ParsedElements ParsedElements { get; set; }
    int TwinCount { get; set; }
    /// <summary>
    /// ExpressionIdentifiers has only a getter, so through this interface callers can fill the list
    /// but cannot replace it.
    /// </summary>
    List<ExpressionIdentifier> ExpressionIdentifiers { get; }
}
