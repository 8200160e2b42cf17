/*
 * Expression inside a visualization. It mirrors the dimension contract but has a single Def and
 * DefExpanded instead of a DefList, and has no Position.
 */
namespace Ixlalix.Shared.Model.Base;

public interface IVizObjectExpressionMetaBase : IMetaBase
{
    string ObjectId { get; set; }
    string LibraryId { get; set; }
    string Label { get; set; }
    string FullPropertyPath { get; set; }
    string PropertyPath { get; set; }
    string Def { get; set; }
    string DefExpanded { get; set; }
    string CheckResult { get; set; }
    string Error { get; set; }
    bool PropertyIsDisabled { get; set; }
}
