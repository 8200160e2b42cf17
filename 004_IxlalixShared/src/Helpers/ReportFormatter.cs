/*
 * HTML helpers for reports. Flag names are localized through resource labels, and flag levels and
 * booleans become styled markup. Load scripts are split at tab markers into headed sections, and
 * each line is encoded so its spacing survives in HTML.
 */
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Resources;
using System.Net;
using System.Text;

namespace Ixlalix.Shared.Helpers;

public static class ReportFormatter {
    public static string LocalizeFlags(string flags) {
        // Each flag's resource key is its name plus .Label; a flag with no such resource
        // contributes an empty entry.
        return string.Join(", ", flags.Split(", ", StringSplitOptions.TrimEntries).Select(x => Flagdoc.ResourceManager.GetString(x + ".Label")));
    }

    public static string GetFlagClass(AnalysisFlagLevel value) {
        // Any level other than info, warning or error falls back to badge-info.
        return value.ToString().ToUpper() switch {
            "INFO" => "badge-info",
            "WARNING" => "badge-warning",
            "ERROR" => "badge-danger",
            _ => "badge-info",
        };
    }

    public static string FormatBoolean(bool value) {
        var icon = value ? "<i class=\"fa-regular fa-check\"></i>" : "<i class=\"fa-regular fa-xmark\"></i>";
        var text = value.ToString().ToLower();
        return $"<div class='format-{text}'>{icon} {text}</div>";
    }

    public static string FormatDouble(double value, string? format = null) {
        return string.Format(format ?? "{0:N3}", value);
    }

    public static string FormatScript(string value) {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;


        // Normalize line endings
        string[] lines = value.Replace("\r\n", "\n").Split('\n');
        StringBuilder sb = new();

        string? currentHeader = null;
        List<string> sectionContent = [];

        // Writes the section under its header and clears the collected lines. Lines gathered
        // before the first tab marker have no header, so they are cleared without output.
        void FlushSection() {
            if (currentHeader != null) {
                // Add header
                sb.Append($"<h3>{WebUtility.HtmlEncode(currentHeader)}</h3>");
                // Start Section Div
                sb.Append($"<div class=\"script-section\">");

                for (var i = 0; i < sectionContent.Count; i++) {
                    var line = sectionContent[i];
                    if (!string.IsNullOrEmpty(line) || i < sectionContent.Count - 1) { // Keep empty lines unless last
                        var formattedLine = FormatScriptLine(line);
                        // Format as terminal line
                        sb.Append($"<div class=\"script-line\">{formattedLine}</div>");
                    }
                }

                // End Section Div
                sb.Append($"</div>");
            }
            sectionContent.Clear();
        }

        foreach (var line in lines) {
            // Markers are found after leading whitespace; the header is whatever follows ///$tab,
            // trimmed.
            if (line.TrimStart().StartsWith("///$tab")) {
                FlushSection();
                var headerText = line.Trim().Substring("///$tab".Length).Trim();
                currentHeader = headerText;
            } else {
                sectionContent.Add(line);
            }
        }

        // The final section has no later marker to flush it.
        FlushSection(); // Flush remaining
        return sb.ToString();
    }

    private static string FormatScriptLine(string line) {
        // An empty line becomes one non-breaking space so its div still takes up a line.
        if (string.IsNullOrEmpty(line)) return "&nbsp;";

        var sb = new StringBuilder();

        // Custom encoding loop to replace spaces and tabs
        foreach (var c in line) {
            // Spaces and tabs become non-breaking spaces, a tab counting as four, so HTML does not
            // collapse indentation; the other cases encode characters that HTML treats as markup.
            switch (c) {
                case ' ':
                    sb.Append("&nbsp;");
                    break;
                case '\t':
                    sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
                    break;
                case '<':
                    sb.Append("&lt;");
                    break;
                case '>':
                    sb.Append("&gt;");
                    break;
                case '&':
                    sb.Append("&amp;");
                    break;
                case '"':
                    sb.Append("&quot;");
                    break;
                default:
                    sb.Append(c);
                    break;
            }
        }

        return sb.ToString();
    }
}
