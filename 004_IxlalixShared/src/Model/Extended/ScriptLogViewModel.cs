/*
 * Holds reload log text or error text for display; HasContent and HasError are true only when the
 * matching string is neither null nor empty.
 */
namespace Ixlalix.Shared.Model.Extended
{
    public class ScriptLogViewModel
    {
        public const string NoLogAvailable = "No reload logs available";
        public const string ErrorForbidden = "Forbidden";

        public bool HasContent => !string.IsNullOrEmpty(Content);
        public bool HasError => !string.IsNullOrEmpty(Error);
        public string Content { get; set; } = "";
        public string Error { get; set; } = "";
    }
}
