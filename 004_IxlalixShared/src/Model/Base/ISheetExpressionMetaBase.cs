/*
 * Sheet expression meta data: definition, expanded definition and check result.
 */
namespace Ixlalix.Shared.Model.Base;

public interface ISheetExpressionMetaBase : IMetaBase
{
    string SheetId { get; set; }
    string Def { get; set; }
    string DefExpanded { get; set; }
    string CheckResult { get; set; }
}
