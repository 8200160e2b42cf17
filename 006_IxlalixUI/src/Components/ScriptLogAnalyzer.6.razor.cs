/*
 * Renders the script log analyzer by hand through a RenderTreeBuilder and builds the colorized
 * script view as an HTML string. RenderLayout reads the shared fields filterText and
 * selectedSource on each render. It shows a count of all data source summaries, a filter box bound
 * to filterText, a table of the filtered summaries and, when a row has been clicked, a detail
 * panel for that source. The event handlers only change those fields, and the next render picks up
 * the change. BuildColorizedContentAsync is separate: it reads parseResult, honours
 * cancellationSource between steps, and returns a table of colorized statement lines with their
 * script line numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Models.ScriptLog;
using Ixlalix.UI.Resources.Components;

namespace Ixlalix.UI.Components
{
    /// <summary>
    /// Interactive viewer for Qlik Sense script logs.
    /// Displays the colorized script with line numbers and a data source summary box.
    /// </summary>
    public partial class ScriptLogAnalyzer
    {
        // ── Rendering helpers ─────────────────────────────────────────────────

        private void RenderLayout(RenderTreeBuilder __builder)
        {
            // The integer passed to each builder call is a sequence number, which Blazor's diffing
            // uses to match nodes between renders, so each call site keeps a fixed number and a
            // new element needs a new one.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "script-log-analyzer");

            // Data source summary strip
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "dsl-datasource-row");
            __builder.OpenElement(4, "span");
            __builder.AddContent(5, ScriptLogAnalyzerResources.Label_DataSources);
            __builder.CloseElement();
            __builder.AddMarkupContent(6, "\n");
            __builder.OpenElement(7, "span");
            __builder.AddAttribute(8, "class", "dsl-datasource-count");
            // The count covers every summary from BuildDataSourceSummaries, not only the rows left
            // after filtering, so typing in the filter never changes it.
            __builder.AddContent(9, string.Format(ScriptLogAnalyzerResources.Text_CountSources, BuildDataSourceSummaries().Count));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\n");

            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "dsl-datasource-box");

            // Filter box
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "dsl-filter-row");
            __builder.OpenElement(15, "div");
            __builder.AddAttribute(16, "class", "dsl-filter-field");
            __builder.OpenElement(17, "label");
            __builder.AddContent(18, ScriptLogAnalyzerResources.Label_Filter);
            __builder.CloseElement();
            __builder.AddMarkupContent(19, "\n");
            __builder.OpenElement(20, "input");
            __builder.AddAttribute(21, "type", "text");
            __builder.AddAttribute(22, "placeholder", ScriptLogAnalyzerResources.Placeholder_SearchSources);
            __builder.AddAttribute(23, "class", "dsl-filter-input");
            // Together with the binder below, this is the expansion of two-way binding: the
            // current filterText is written into the input, and each keystroke passes the typed
            // string to SetFilterText.
            __builder.AddAttribute(24, "value", BindConverter.FormatValue(filterText));
            __builder.AddAttribute(25, "oninput", EventCallback.Factory.CreateBinder(this, SetFilterText, filterText));
            // This tells the renderer that the browser itself updates the value attribute, so
            // diffing does not overwrite what the user is typing.
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(26, "\n");

            // Scrollable data table with header
            __builder.OpenElement(27, "div");
            // The scrollable modifier is added only when HasNoLogLines reports false, so an empty
            // log gets the plain header class followed by a trailing space.
            __builder.AddAttribute(28, "class", "dsl-datasource-header " + (!HasNoLogLines() ? "dsl-datasource-header-scrollable" : string.Empty));
            __builder.OpenElement(29, "table");
            __builder.AddAttribute(30, "class", "dsl-datasource-list");
            __builder.OpenElement(31, "thead");
            __builder.OpenElement(32, "tr");
            __builder.OpenElement(33, "th");
            __builder.AddAttribute(34, "class", "dsl-col-type");
            __builder.AddContent(35, ScriptLogAnalyzerResources.Label_Type);
            __builder.CloseElement();
            __builder.AddMarkupContent(36, "\n");
            __builder.OpenElement(37, "th");
            __builder.AddAttribute(38, "class", "dsl-col-source");
            __builder.AddContent(39, ScriptLogAnalyzerResources.Label_Source);
            __builder.CloseElement();
            __builder.AddMarkupContent(40, "\n");
            __builder.OpenElement(41, "th");
            __builder.AddAttribute(42, "class", "dsl-col-connection");
            __builder.AddContent(43, ScriptLogAnalyzerResources.Label_Connection);
            __builder.CloseElement();
            __builder.AddMarkupContent(44, "\n");
            __builder.OpenElement(45, "th");
            __builder.AddAttribute(46, "class", "dsl-col-tables");
            __builder.AddContent(47, ScriptLogAnalyzerResources.Label_Tables);
            __builder.CloseElement();
            __builder.AddMarkupContent(48, "\n");
            __builder.OpenElement(49, "th");
            __builder.AddAttribute(50, "class", "dsl-col-fields");
            __builder.AddContent(51, ScriptLogAnalyzerResources.Label_Fields);
            __builder.CloseElement();
            __builder.AddMarkupContent(52, "\n");
            __builder.OpenElement(53, "th");
            __builder.AddAttribute(54, "class", "dsl-col-rows");
            __builder.AddContent(55, ScriptLogAnalyzerResources.Label_Rows);
            __builder.CloseElement();
            __builder.AddMarkupContent(56, "\n");
            __builder.OpenElement(57, "th");
            __builder.AddAttribute(58, "class", "dsl-col-duration");
            __builder.AddContent(59, ScriptLogAnalyzerResources.Label_Duration);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(60, "\n");
            __builder.OpenElement(61, "tbody");
            // Rows come from GetFilteredSummaries, so a row's sequence numbers 62 to 97 repeat on
            // every iteration, which is allowed for elements produced inside one loop.
            foreach (var source in GetFilteredSummaries())
            {
                __builder.OpenElement(62, "tr");
                // The row equal to selectedSource by the == operator gets the active class; every
                // other row gets an empty class attribute.
                __builder.AddAttribute(63, "class", source == selectedSource ? "dsl-datasource-item-active" : string.Empty);
                // The lambda captures the foreach variable, and C# gives each iteration its own
                // copy, so every row selects its own summary rather than the last one.
                __builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetSelectedSource(source)));
                __builder.OpenElement(65, "td");
                __builder.AddAttribute(66, "class", "dsl-col-type");
                __builder.OpenElement(67, "span");
                // The badge's CSS class is built from GetSourceDisplayName, while the badge text
                // is the raw SourceType.
                __builder.AddAttribute(68, "class", "dsl-source-type-badge dsl-source-" + GetSourceDisplayName(source.SourceType));
                __builder.AddContent(69, source.SourceType);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(70, "\n");
                __builder.OpenElement(71, "td");
                __builder.AddAttribute(72, "class", "dsl-col-source");
                // The tooltip shows the full path and falls back to the source type when
                // SourcePath is null.
                __builder.AddAttribute(73, "title", source.SourcePath ?? source.SourceType);
                __builder.AddContent(74, GetFileName(source));
                __builder.CloseElement();
                __builder.AddMarkupContent(75, "\n");
                __builder.OpenElement(76, "td");
                __builder.AddAttribute(77, "class", "dsl-col-connection");
                __builder.AddContent(78, source.LibConnectionName ?? string.Empty);
                __builder.CloseElement();
                __builder.AddMarkupContent(79, "\n");
                __builder.OpenElement(80, "td");
                __builder.AddAttribute(81, "class", "dsl-col-tables");
                // Only the first three table names are shown. For example, tables A, B, C, D and E
                // render as "A, B, C" followed by the ellipsis added on the next line.
                __builder.AddContent(82, string.Join(", ", source.Tables.Take(3)));
                __builder.AddContent(83, source.Tables.Count > 3 ? "…" : string.Empty);
                __builder.CloseElement();
                __builder.AddMarkupContent(84, "\n");
                __builder.OpenElement(85, "td");
                __builder.AddAttribute(86, "class", "dsl-col-fields");
                __builder.AddContent(87, source.FieldNames.Count);
                __builder.CloseElement();
                __builder.AddMarkupContent(88, "\n");
                __builder.OpenElement(89, "td");
                __builder.AddAttribute(90, "class", "dsl-col-rows");
                // A total of zero or less leaves the cell blank. Otherwise "N0" adds group
                // separators with no decimals under the current culture, so 1234567 renders as
                // "1,234,567" in en-US.
                __builder.AddContent(91, source.TotalRows > 0 ? source.TotalRows.ToString("N0") : string.Empty);
                __builder.CloseElement();
                __builder.AddMarkupContent(92, "\n");
                __builder.OpenElement(93, "td");
                __builder.AddAttribute(94, "class", "dsl-col-duration");
                __builder.OpenElement(95, "span");
                // The duration's CSS suffix comes from the total in milliseconds, while the
                // visible text is formatted from the TimeSpan itself.
                __builder.AddAttribute(96, "class", "dsl-duration-value dsl-duration-" + FormatDurationBucket(source.TotalDuration.TotalMilliseconds));
                __builder.AddContent(97, FormatDuration(source.TotalDuration));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // These five closes end, in order, tbody, table, the header div, the datasource box
            // and the outer script-log-analyzer div, so the detail panel below is rendered as a
            // sibling of that div.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // Data source detail panel (shown by row click)
            if (selectedSource != null)
            {
                // The panel shows the same badge and file name as the clicked row, followed by
                // optional path and connection lines, counts, table tags and the full field list.
                __builder.OpenElement(98, "div");
                __builder.AddAttribute(99, "class", "dsl-datasource-panel");
                __builder.OpenElement(100, "span");
                __builder.OpenElement(101, "span");
                __builder.AddAttribute(102, "class", "dsl-source-type-badge dsl-source-" + GetSourceDisplayName(selectedSource.SourceType));
                __builder.AddContent(103, selectedSource.SourceType);
                __builder.CloseElement();
                __builder.AddMarkupContent(104, " ");
                __builder.AddContent(105, GetFileName(selectedSource));
                __builder.CloseElement();
                __builder.AddMarkupContent(106, "\n");
                __builder.OpenElement(107, "div");
                __builder.AddAttribute(108, "class", "dsl-datasource-panel-header");
                // A path line is emitted only for a non-empty path, so a source without a path
                // shows no empty "Path:" label.
                if (!string.IsNullOrEmpty(selectedSource.SourcePath))
                {
                    __builder.OpenElement(109, "div");
                    __builder.AddAttribute(110, "class", "dsl-datasource-panel-path");
                    __builder.OpenElement(111, "span");
                    __builder.AddContent(112, ScriptLogAnalyzerResources.Label_PathColon);
                    __builder.CloseElement();
                    // A non-breaking space keeps the label and its value apart even if whitespace
                    // between the spans is collapsed.
                    __builder.AddContent(113, "\u00A0");
                    __builder.OpenElement(114, "span");
                    __builder.AddAttribute(115, "title", selectedSource.SourcePath);
                    __builder.AddContent(116, selectedSource.SourcePath);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                if (!string.IsNullOrEmpty(selectedSource.LibConnectionName))
                {
                    __builder.OpenElement(117, "div");
                    __builder.AddAttribute(118, "class", "dsl-datasource-panel-path");
                    __builder.OpenElement(119, "span");
                    __builder.AddContent(120, ScriptLogAnalyzerResources.Label_ConnectionColon);
                    __builder.CloseElement();
                    __builder.AddContent(121, "\u00A0");
                    __builder.AddContent(122, selectedSource.LibConnectionName);
                    __builder.CloseElement();
                }
                __builder.OpenElement(123, "div");
                __builder.AddAttribute(124, "class", "dsl-datasource-panel-counts");
                __builder.OpenElement(125, "span");
                __builder.AddContent(126, string.Format(ScriptLogAnalyzerResources.Text_CountFields, selectedSource.FieldNames.Count));
                __builder.CloseElement();
                __builder.AddMarkupContent(127, "\n");
                __builder.OpenElement(128, "span");
                __builder.AddContent(129, string.Format(ScriptLogAnalyzerResources.Text_CountTables, selectedSource.Tables.Count));
                __builder.CloseElement();
                // As in the table, a zero row total is omitted rather than shown as "0 rows".
                if (selectedSource.TotalRows > 0)
                {
                    __builder.OpenElement(130, "span");
                    __builder.AddContent(131, string.Format(ScriptLogAnalyzerResources.Text_CountRows, selectedSource.TotalRows.ToString("N0")));
                    __builder.CloseElement();
                }
                __builder.OpenElement(132, "span");
                __builder.AddContent(133, FormatDuration(selectedSource.TotalDuration));
                __builder.CloseElement();
                __builder.CloseElement();

                // The tables section is dropped entirely when the source has no tables. The fields
                // section below is always rendered, even when it holds zero names.
                if (selectedSource.Tables.Count > 0)
                {
                    __builder.OpenElement(134, "div");
                    __builder.AddAttribute(135, "class", "dsl-datasource-panel-section");
                    __builder.OpenElement(136, "div");
                    __builder.AddContent(137, ScriptLogAnalyzerResources.Label_Tables);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(138, "\n");
                    __builder.OpenElement(139, "div");
                    __builder.AddAttribute(140, "class", "dsl-datasource-panel-tags");
                    foreach (var table in selectedSource.Tables)
                    {
                        __builder.OpenElement(141, "span");
                        __builder.AddAttribute(142, "class", "dsl-datasource-panel-tag");
                        __builder.AddContent(143, table);
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                __builder.OpenElement(144, "div");
                __builder.AddAttribute(145, "class", "dsl-datasource-panel-section");
                __builder.OpenElement(146, "div");
                __builder.AddContent(147, string.Format(ScriptLogAnalyzerResources.Text_FieldsWithCount, selectedSource.FieldNames.Count));
                __builder.CloseElement();
                __builder.AddMarkupContent(148, "\n");
                __builder.OpenElement(149, "div");
                __builder.AddAttribute(150, "class", "dsl-datasource-panel-fields");
                __builder.AddContent(151, string.Join(", ", selectedSource.FieldNames));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(152, "\n");
                __builder.OpenElement(153, "button");
                __builder.AddAttribute(154, "class", "dsl-datasource-panel-close");
                // Closing calls ClearSelection, which nulls selectedSource, so the panel is not
                // produced on the next render.
                __builder.AddAttribute(155, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearSelection));
                __builder.AddContent(156, ScriptLogAnalyzerResources.Button_Close);
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }

        // ── Event handlers ────────────────────────────────────────────────────

        private void SetFilterText(string value) => filterText = value;

        private void ClearSelection()
        {
            selectedSource = null;
        }

        /// <summary>
        /// Builds a single HTML string: a table with one row per script line, made of a line-number
        /// cell and a colorized code cell, with spacer rows around multi-line statements. It
        /// returns an empty string when there is no parse result or no usable statement.
        /// </summary>
        private async Task<string> BuildColorizedContentAsync()
        {
            // Cancellation is checked here and before each statement and each colorize call. A
            // cancelled token throws OperationCanceledException to the caller, while a null
            // cancellationSource skips every check.
            cancellationSource?.Token.ThrowIfCancellationRequested();

            if (parseResult == null)
            {
                return string.Empty;
            }

            // Statements with no positive start line, or with text that is blank once trailing
            // whitespace is trimmed, cannot be placed in the numbered view, so they are dropped
            // before sorting.
            var statements = parseResult.Statements
                .Where(s => s.StartLineNumber > 0)
                .Where(s => !string.IsNullOrWhiteSpace(s.ScriptText?.TrimEnd()))
                .OrderBy(s => s.StartLineNumber)
                .ToList();

            if (statements.Count == 0)
            {
                return string.Empty;
            }

            // Build entries with a flag that marks expanded-statement lines.
            var entries = new List<(int Line, string Text, bool Expanded)>();
            // The seen set keeps only the first statement for each start line. Because OrderBy is
            // stable, the statement that came earlier in parseResult wins when two share a line.
            var seen = new HashSet<int>();
            foreach (var s in statements)
            {
                cancellationSource?.Token.ThrowIfCancellationRequested();
                // Text is known to be non-blank here because of the filter above, and trailing
                // whitespace is cut so the appended "\n" is the only line ending.
                var trimmed = s.ScriptText!.TrimEnd();
                if (!string.IsNullOrWhiteSpace(trimmed) && seen.Add(s.StartLineNumber))
                {
                    entries.Add((s.StartLineNumber, trimmed + "\n", false));

                    if (s.StatementType.Equals("LOGMSG", StringComparison.OrdinalIgnoreCase))
                    {
                        // A LOGMSG statement adds a marker entry keyed to the line after its end.
                        // The marker goes through the colorizer like any statement, but its
                        // Expanded flag suppresses its line number.
                        entries.Add((s.EndLineNumber + 1, "EXPANDLOGMSGMARKER", true));
                    }
                }
            }

            entries = entries.OrderBy(e => e.Line).ToList();

            var builder = new StringBuilder();
            builder.AppendLine("<div class=\"dsl-colorized-statements\">");
            builder.AppendLine("<table class=\"dsl-colorized-stmt-table\">");
            builder.AppendLine("<tbody>");

            var first = true;
            var previousHadMultipleLines = false;
            foreach (var (startLine, stmtText, isExpanded) in entries)
            {
                cancellationSource?.Token.ThrowIfCancellationRequested();
                // Each entry is colorized on its own, and the result is passed through
                // ExtractObjectName before being split into rows.
                var colorized = await Colorizer.ColorizeAsync(stmtText, false);
                var escaped = ExtractObjectName(colorized);
                // The trailing newline is removed before splitting so no empty last row appears.
                // "A\nB\n" yields two rows, while a marker without a newline yields one.
                var lines = (escaped.EndsWith('\n') ? escaped.Substring(0, escaped.Length - 1) : escaped).Split('\n');
                var hasMultipleLines = lines.Length > 1;

                // Spacer rows separate an entry from the one before it only when either of them
                // spans several lines. Runs of single-line statements stay packed, so single,
                // single, multi gets a spacer only before multi and again before whatever follows
                // it.
                if (!first && (hasMultipleLines || previousHadMultipleLines))
                {
                    builder.AppendLine("<tr class=\"dsl-stmt-boundary\"><td class=\"dsl-stmt-boundary-cell\"></td></tr>");
                    builder.AppendLine("<tr class=\"dsl-stmt-gap\">");
                    builder.AppendLine("<td class=\"dsl-stmt-gap-cell\"></td>");
                    builder.AppendLine("</tr>");
                }

                first = false;

                for (var i = 0; i < lines.Length; i++)
                {
                    var lineNumber = startLine + i;
                    // A carriage return left over from CRLF text is stripped so it does not end up
                    // inside the cell.
                    var content = lines[i].TrimEnd('\r');
                    var isExpandedLine = isExpanded;
                    builder.AppendLine("<tr>");
                    // Expanded marker rows get an empty number cell, so the displayed numbers keep
                    // matching the script lines.
                    builder.AppendLine($"<td class=\"dsl-colorized-line-number\">{(isExpandedLine ? string.Empty : lineNumber.ToString())}</td>");
                    // The content is inserted as-is, so markup produced by the colorizer stays in
                    // place.
                    builder.AppendLine($"<td class=\"dsl-colorized-code\">{content}</td>");
                    builder.AppendLine("</tr>");
                }

                // This is remembered so the next entry can tell whether a multi-line block just
                // ended and needs a spacer before it.
                previousHadMultipleLines = hasMultipleLines;
            }

            builder.AppendLine("</tbody>");
            builder.AppendLine("</table>");
            builder.AppendLine("</div>");

            return builder.ToString();
        }
    }
}
