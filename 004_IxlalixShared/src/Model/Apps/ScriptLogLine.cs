/*
 * Wraps one line of a script log and reads a timestamp, a four-character source line field and the
 * message text from fixed character positions in that line.
 */
namespace Ixlalix.Shared.Model.Apps;

using System;
using System.Globalization;

public class ScriptLogLine
{
    public string Content { get; init; }
    public int LineNo { get; init; }

    public DateTime Timestamp => ParseTimestampFromContent();

    /// <summary>
    /// Characters 25 to 28 hold the source line field, and a line of 30 characters or fewer yields
    /// null.
    /// </summary>
    public string? SourceLineNumber =>
        !string.IsNullOrEmpty(Content) && Content.Length > 30
            ? Content.Substring(25, 4)
            : null;

    public string LogMessage =>
        !string.IsNullOrEmpty(Content) && Content.Length > 30
            ? Content.Substring(30)
            : "";

    private DateTime ParseTimestampFromContent()
    {
        if (string.IsNullOrEmpty(Content))
            return DateTime.MinValue;

        // The first 19 characters must parse as date, 'T', time and milliseconds, and anything
        // else gives DateTime.MinValue.
        if (Content.Length >= 24 && Content[8] == 'T' &&
            DateTime.TryParseExact(
                Content.Substring(0, 19),
                "yyyyMMddTHHmmss.fff",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out DateTime result))
        {
            return result;
        }

        return DateTime.MinValue;
    }
}
