/*
 * Script meta item: the script text and an Error string.
 */
namespace Ixlalix.Shared.Model.Base;

public interface IScriptMetaBase : IMetaBase
{
    string ScriptContent { get; set; }
    string Error { get; set; }
}
