/*
 * Holds script content and an error text, plus a constant message for failures where access is
 * denied.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class ScriptMeta : MetaBase, IScriptMetaBase
    {
        public const string ErrorAccessDenied = "Access denied [5]:Access denied(GetScript)";

        [FlagRuleProperty("Content")]
        public string ScriptContent { get; set; }
        public string Error { get; set; }
    }
}
