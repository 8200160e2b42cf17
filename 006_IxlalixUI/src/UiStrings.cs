// Text and name constants the UI's classes read (written from their callers).

internal static class Messages
{
    /// <summary>
    /// Texts for reporting a missing logger, analysis service, HTTP service or application state
    /// service; each is a whole sentence with no trailing punctuation or space.
    /// </summary>
    public const string Message_LoggerCannotBeNull = "Logger cannot be null";
    public const string Message_AnalysisServiceCannotBeNull = "Analysis service cannot be null";
    public const string Message_HttpServiceCannotBeNull = "HTTP service cannot be null";
    public const string Message_ApplicationStateServiceCannotBeNull = "Application state service cannot be null";
    /// <summary>
    /// Despite the Message_ prefix, this value is the bare key "useCount" rather than a sentence.
    /// </summary>
    public const string Message_NxmMeasureExtensionPropertyUseCount = "useCount";
    /// <summary>
    /// Fragments with no leading or trailing space, so a caller has to add the space next to the
    /// name, e.g. "No change for" + " " + "Sales".
    /// </summary>
    public const string Message_NoChangeFor = "No change for";
    public const string Message_NotImplemented = "is not implemented";
    public const string Message_Library = "Library";
    /// <summary>
    /// The two halves already carry their spaces, so a name goes straight between them: "Failed to
    /// retrieve properties for measure " + "Revenue" + " that uses the file reference".
    /// </summary>
    public const string Message_FileRefUseFailure1 = "Failed to retrieve properties for measure ";
    public const string Message_FileRefUseFailure2 = " that uses the file reference";
    /// <summary>
    /// nameof yields the simple type name "MasterDimensionMeta", without namespace, checked at
    /// compile time; renaming that type changes this text.
    /// </summary>
    public const string Message_Dimension = nameof(Ixlalix.Shared.Model.Extended.MasterDimensionMeta);
    /// <summary>
    /// Another pair around a name, with its spaces built in; with Message_Variable between them it
    /// reads "File references in VariableMeta are not supported".
    /// </summary>
    public const string Message_FileRefUseError1 = "File references in ";
    public const string Message_FileRefUseError2 = " are not supported";
    public const string Message_Variable = nameof(Ixlalix.Shared.Model.Extended.VariableMeta);
    /// <summary>
    /// Ends in ": " so the error detail can follow directly.
    /// </summary>
    public const string Message_ErrorRetrievingObject = "Error retrieving object: ";
    public const string Message_MeasureCannotBeFoundValidation = "The measure cannot be found in the app";
    public const string Message_MeasureCannotBeDestroyedValidation = "The measure cannot be removed from the app";
    public const string Message_DimensionCannotBeFoundValidation = "The dimension cannot be found in the app";
    public const string Message_DimensionCannotBeDestroyedValidation = "The dimension cannot be removed from the app";
    /// <summary>
    /// Both start with a lowercase verb, so they read as the rest of a sentence that begins with a
    /// name.
    /// </summary>
    public const string Message_IncorrectMeasureState = "was given a change that is not a measure";
    public const string Message_IncorrectDimensionState = "was given a change that is not a dimension";
    /// <summary>
    /// Ends in a colon with no space after it; the lowercase "undo" and "apply" below fit
    /// mid-sentence.
    /// </summary>
    public const string Message_SetsApplyInProgress = "sets in progress:";
    public const string Message_UndoLower = "undo";
    public const string Message_ApplyLower = "apply";
    public const string Message_ChangeSet = "change set";
    /// <summary>
    /// Same text as both second halves below, ": ".
    /// </summary>
    public const string Message_Colon = ": ";
    /// <summary>
    /// Each pair gives "Error removing measure " + id + ": " + detail, e.g. "Error removing
    /// dimension D1: not found".
    /// </summary>
    public const string Message_ErrorRemovingMeasure1 = "Error removing measure ";
    public const string Message_ErrorRemovingMeasure2 = ": ";
    public const string Message_ErrorRemovingDimension1 = "Error removing dimension ";
    public const string Message_ErrorRemovingDimension2 = ": ";
    public const string Message_UnexpectedChangeType = "Unexpected change type";
}

internal static class SizeGlobals
{
    /// <summary>
    /// Widths are held as strings, not numbers, so they go into text as they are but must be parsed
    /// before any arithmetic.
    /// </summary>
    public const string WIDTH_VALUE = "120";
    public const string WIDTH_LARGE = "150";
    public const string WIDTH_BlankOrData = "200";
}

internal static class LogStrings
{
    /// <summary>
    /// Event type names; each value is its member name without the LogEvent prefix and Type suffix,
    /// e.g. LogEventUserEditType is "UserEdit".
    /// </summary>
    public const string LogEventUserLogonType = "UserLogon";
    public const string LogEventUserCreationType = "UserCreation";
    public const string LogEventUserEditType = "UserEdit";
    public const string LogEventUserDeleteType = "UserDelete";
}

internal static class ErrorStrings
{
    public const string ErrorMsgExceededLicenseUserLimit = "The number of users allowed by the licence has been reached.";
    /// <summary>
    /// Text for a cookie that matches no known user.
    /// </summary>
    public const string GetUser = "No user is known for this cookie.";
}

internal static class MenuMessages
{
    /// <summary>
    /// Each key's value is its own member name, all in uppercase.
    /// </summary>
    public const string MANUAL = "MANUAL";
    public const string GITHUB = "GITHUB";
    public const string DISCUSS = "DISCUSS";
    public const string ABOUT = "ABOUT";
    public const string FLAGS = "FLAGS";
    public const string CHECK_FOR_UPDATES = "CHECK_FOR_UPDATES";
}

internal static class Routes
{
    /// <summary>
    /// The first two routes are absolute, starting with '/', while ANALYZE_FILE has no leading
    /// slash.
    /// </summary>
    public const string ADMINISTRATION = "/servicestatus";
    public const string CONFIGURATION = "/projectconfig";
    public const string ANALYZE_FILE = "analysis";
}

internal static class PageRoute
{
    /// <summary>
    /// Both licence pages share the "/license/" prefix.
    /// </summary>
    public const string LicenseFull = "/license/full";
    public const string LicenseManage = "/license/manage";
}

internal static class BooleanString
{
    // Header alignment of the numeric (and boolean) columns.
    public const string String = "right";
}

internal static class LocalStorageKeys
{
    /// <summary>
    /// The key's value is the member's own name.
    /// </summary>
    public const string PreferenceCollectedOnly = "PreferenceCollectedOnly";
}

internal static class Slugs
{
    public const string AnalysisScoreBreakdowns = "analysis-score-breakdowns";
}

internal static class Hyperlink
{
    internal static class Extensions
    {
        /// <summary>
        /// Standard rel value for links that open another page: noopener keeps the opened page from
        /// reaching window.opener, and noreferrer also leaves out the Referer header.
        /// </summary>
        public const string ExternalLinkRelAttributeValue = "noopener noreferrer";
    }
}

internal static class Constants
{
    public const string LOCALSTORAGE_USER_PREFERENCES = "UserPreferences";
}

internal static class AuditActionConstants
{
    /// <summary>
    /// The value is the member's own name.
    /// </summary>
    public const string IxlalixUserLogout = "IxlalixUserLogout";
}
