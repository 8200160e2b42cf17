namespace Ixlalix.Shared.Model.Extended
{
    public class ScriptLogContent
    {
        /// <summary>
        /// Shown as Content when no reload log exists.
        /// </summary>
        public const string NoLogAvailable = "No reload logs available";
        /// <summary>
        /// Stored in Error when reading the log was refused.
        /// </summary>
        public const string ErrorForbidden = "Forbidden";

        public string Content { get; set; } = "";
        public string Error { get; set; } = "";
    }
}
