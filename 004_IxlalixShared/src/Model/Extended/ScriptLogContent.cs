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
        /// <summary>
        /// Content that stands for a failure (the log file is missing, or no path was given); the
        /// view mapping moves it to Error.
        /// </summary>
        public const string FileNotFoundString = "Script log file not found";
        public const string FilePathNullOrWhiteSpaceString = "Script log file path is empty";

        public string Content { get; set; } = "";
        public string Error { get; set; } = "";
    }
}
