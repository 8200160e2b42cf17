/*
 * Shared string constants for punctuation, separators and a few fixed names, with a nested Tags
 * class for tag values.
 */
namespace Ixlalix.Shared;
public static class Constants
{
    /// <summary>
    /// CrLf is the two-character Windows line ending, while NewLine is the bare line feed.
    /// </summary>
    public const string CrLf = "\r\n";
    public const string NewLine = "\n";
    public const string Colon = ":";
    public const string ColonWithSpace = ": ";
    public const string Semicolon = ";";
    public const string SemicolonWithSpace = "; ";
    public const string Comma = ",";
    public const string CommaWithSpace = ", ";
    public const string Dot = ".";
    public const string Pipe = "|";
    public const string Space = " ";
    public const string SpaceDashSpace = " - ";
    public const string Tab = "\t";
    public const string OpenSquareBracket = "[";
    public const string CloseSquareBracket = "]";
    public const string OpenParenthesis = "(";
    public const string CloseParenthesis = ")";
    public const string Underscore = "_";
    /// <summary>
    /// Quote is a single quote and the double quote is DoubleQuote, whereas CharConstants.Quote is
    /// a double quote.
    /// </summary>
    public const string Quote = "'";
    public const string DoubleQuote = "\"";
    public const string Ellipsis = "...";
    public const string Exclamation = "!";
    public const string Sharp = "#";
    public const string Slash = "/";
    public const string Equal = "=";
    public const string TableModelMissing = "Table model missing";
    public const string IxlalixDocumentationFileName = "Ixlalix.Shared.xml";
    public const string IxlalixKpiCatalogReadMeFileName = "README.md";
    public const string LOCALSTORAGE_USER_PREFERENCES = "ixlalix-user-preferences";

    public static class Tags
    {
        /// <summary>
        /// The leading dollar sign is part of the tag value.
        /// </summary>
        public const string SYSTEM_FIELD = "$system";
    }
}
