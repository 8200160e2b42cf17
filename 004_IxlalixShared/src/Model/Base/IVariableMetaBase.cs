/*
 * Variable meta data: definition, expanded definition, check result, description, and whether the
 * script created it.
 */
namespace Ixlalix.Shared.Model.Base;

public interface IVariableMetaBase : IMetaBase
{
    string Name { get; set; }
    string Def { get; set; }
    string DefExpanded { get; set; }
    bool IsScriptCreated { get; set; }
    string CheckResult { get; set; }
    string Description { get; set; }
}
