/*
 * Builds the Blazor render tree for the log analyzer view: a header with an optional failure
 * badge, summary totals and a sort selector, then a statement table, then an optional details
 * panel for the selected statement. Every value shown is read from component state on each render:
 * parseResult for the totals, GetDisplayItems for the ordered rows, and selectedStatement with
 * selectedText for the panel. Click and change handlers write back into that state through
 * ToggleExpanded, ToggleSelected, SelectStatementAsync, SetSortMode, CycleThroughErrorsAsync and
 * ClearSelection2, and the changes appear on the next render. Table rows take three shapes:
 * collapsible groups whose members follow as child rows, call blocks whose inner statements follow
 * when toggled open, and plain statements. parseResult must already be assigned when this runs.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Ixlalix.UI.Components;

public partial class ScriptLogAnalyzer : IDisposable
{
    /// <summary>
    /// Emits into the builder it is given and keeps no state of its own, so each render reflects
    /// only the current fields and helper results. Anything an event handler changes shows only
    /// after the component renders again.
    /// </summary>
    private void RenderAnalyzerContent(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
// Every builder call carries a literal sequence number that Blazor's diffing uses to match frames
// between renders. The numbers rise in source order and repeat unchanged on each loop iteration.
// When adding or moving markup, give new calls fresh constant numbers and never compute them at
// runtime, or diffing can no longer pair old and new frames.
__builder.OpenElement(168, "div");
__builder.AddAttribute(169, "class", "log-analyzer");
__builder.OpenElement(170, "div");
__builder.AddAttribute(171, "class", "la-header");
__builder.OpenElement(172, "h2");
__builder.AddContent(173, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Statements);
__builder.CloseElement();
            // The null-forgiving operator assumes parseResult is set; if it is null, this line
            // throws NullReferenceException during render. Every later read of parseResult in this
            // method depends on the same assumption.
            if (parseResult!.Metadata.ExecutionFailed)
            {
// The failure badge appears only when the parsed metadata reports a failed execution, and clicking
// it runs CycleThroughErrorsAsync. Error rows in the table below each carry an id of the form
// log-row-N, which gives them addressable elements in the page.
__builder.OpenElement(174, "span");
__builder.AddAttribute(175, "class", "btn-failed");
__builder.AddAttribute(176, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CycleThroughErrorsAsync));
__builder.AddAttribute(177, "title", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Title_ScrollToFailed);
// The icon is inserted verbatim as one raw markup block, so the renderer treats it as a single
// frame and does not diff it element by element.
__builder.AddMarkupContent(178, "<svg width=\"14\" height=\"14\" viewBox=\"0 0 16 16\" fill=\"currentColor\"><path d=\"M12.146.854a.5.5 0 0 1 .708 0l3 3a.5.5 0 0 1 0 .708l-3 3a.5.5 0 0 1-.708-.708L14.293 4.5H1.5a.5.5 0 0 1 0-1h12.793l-2.147-2.146a.5.5 0 0 1 0-.708z\"/><path d=\"M12.146.854a.5.5 0 0 1 0 .708L10.707 3H1.5a.5.5 0 0 1 0-1h9.207l1.439-1.439a.5.5 0 0 1 .708 0z\" transform=\"rotate(180 8 8)\"/></svg>");
__builder.AddContent(179, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_ExecutionFailed);
__builder.CloseElement();
            }
__builder.OpenElement(180, "div");
__builder.AddAttribute(181, "class", "la-summary");
__builder.OpenElement(182, "span");
__builder.AddAttribute(183, "class", "la-total");
__builder.OpenElement(184, "span");
__builder.AddAttribute(185, "class", "num");
// Each summary chip pairs a formatted number with a resource label. The total duration goes
// through the same FormatDuration used by the table rows, so its units match theirs.
__builder.AddContent(186, FormatDuration(parseResult.TotalDuration));
__builder.CloseElement();
__builder.AddMarkupContent(187, "\r\n ");
__builder.OpenElement(188, "span");
__builder.AddAttribute(189, "class", "label");
__builder.AddContent(190, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Duration);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(191, "\r\n               ");
__builder.OpenElement(192, "span");
__builder.AddAttribute(193, "class", "la-total");
__builder.OpenElement(194, "span");
__builder.AddAttribute(195, "class", "num");
// Counts every entry in parseResult.Statements, however GetDisplayItems later groups them into
// rows.
__builder.AddContent(196, parseResult.Statements.Count);
__builder.CloseElement();
__builder.AddMarkupContent(197, "\r\n ");
__builder.OpenElement(198, "span");
__builder.AddAttribute(199, "class", "label");
__builder.AddContent(200, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Statements);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(201, "\r\n               ");
__builder.OpenElement(202, "span");
__builder.AddAttribute(203, "class", "la-total");
__builder.OpenElement(204, "span");
__builder.AddAttribute(205, "class", "num");
// A missing LinesFetched counts as zero before summing, and the result is formatted with N0 under
// the current culture. For example, 1200, null and 34 give 1234, shown as "1,234" under en-US. An
// empty statement list gives 0.
__builder.AddContent(206, parseResult.Statements.Sum(s => s.LinesFetched ?? 0).ToString("N0"));
__builder.CloseElement();
__builder.AddMarkupContent(207, "\r\n ");
__builder.OpenElement(208, "span");
__builder.AddAttribute(209, "class", "label");
__builder.AddContent(210, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Rows);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(211, "\r\n               ");
__builder.OpenElement(212, "span");
__builder.AddAttribute(213, "class", "la-total");
__builder.OpenElement(214, "span");
__builder.AddAttribute(215, "class", "num");
// Shows the parse result's own line count with group separators; it is not derived from the listed
// statements.
__builder.AddContent(216, parseResult.LineCount.ToString("N0"));
__builder.CloseElement();
__builder.AddMarkupContent(217, "\r\n ");
__builder.OpenElement(218, "span");
__builder.AddAttribute(219, "class", "label");
__builder.AddContent(220, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_LogLines);
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(221, "\r\n       ");
__builder.OpenElement(222, "div");
__builder.AddAttribute(223, "class", "la-sort");
__builder.OpenElement(224, "span");
__builder.AddContent(225, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Sort);
__builder.CloseElement();
__builder.AddMarkupContent(226, "\r\n               ");
__builder.OpenElement(227, "select");
// Two-way binding written out by hand. The value attribute is formatted from sortMode, and
// onchange goes through CreateBinder, which converts the posted string back to sortMode's type and
// hands it to SetSortMode. SetUpdatesAttributeName tells the renderer that onchange updates the
// value attribute, so the element keeps showing the user's pick.
__builder.AddAttribute(228, "value", Microsoft.AspNetCore.Components.BindConverter.FormatValue(sortMode, null));
__builder.AddAttribute(229, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, SetSortMode, sortMode, null));
__builder.SetUpdatesAttributeName("value");
__builder.OpenElement(230, "option");
// The three option values are the strings the binder converts into sortMode. Renaming one must
// stay in step with what sortMode and SetSortMode recognise.
__builder.AddAttribute(231, "value", "Duration");
__builder.AddContent(232, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Duration);
__builder.CloseElement();
__builder.AddMarkupContent(233, "\r\n ");
__builder.OpenElement(234, "option");
__builder.AddAttribute(235, "value", "LineNumber");
__builder.AddContent(236, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_LineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(237, "\r\n ");
__builder.OpenElement(238, "option");
__builder.AddAttribute(239, "value", "Rows");
__builder.AddContent(240, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Rows);
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(241, "\r\n   ");
__builder.OpenElement(242, "div");
// The wrapper gets the extra class exactly when HasNoLogLines() returns false.
__builder.AddAttribute(243, "class", "la-table-wrap" + (
                        !HasNoLogLines() ? " la-table-wrap-has-parents" : string.Empty
        ));
__builder.OpenElement(244, "table");
__builder.AddAttribute(245, "class", "la-table");
__builder.OpenElement(246, "thead");
__builder.OpenElement(247, "tr");
__builder.OpenElement(248, "th");
__builder.AddAttribute(249, "class", "col-num");
__builder.AddContent(250, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_LogNumber);
__builder.CloseElement();
__builder.AddMarkupContent(251, "\r\n                       ");
__builder.OpenElement(252, "th");
__builder.AddAttribute(253, "class", "col-log-num");
__builder.AddContent(254, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Script);
__builder.CloseElement();
__builder.AddMarkupContent(255, "\r\n                       ");
__builder.OpenElement(256, "th");
__builder.AddAttribute(257, "class", "col-type");
__builder.AddContent(258, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Type);
__builder.CloseElement();
__builder.AddMarkupContent(259, "\r\n                       ");
__builder.OpenElement(260, "th");
__builder.AddAttribute(261, "class", "col-table");
__builder.AddContent(262, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Table);
__builder.CloseElement();
__builder.AddMarkupContent(263, "\r\n                       ");
__builder.OpenElement(264, "th");
__builder.AddAttribute(265, "class", "col-dur");
__builder.AddContent(266, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Duration);
__builder.CloseElement();
__builder.AddMarkupContent(267, "\r\n                       ");
// The bar column header is static empty markup. Each row fills that column with the text from
// FormatPercentOfTotal.
__builder.AddMarkupContent(268, "<th class=\"col-bar\"></th>\r\n                       ");
__builder.OpenElement(269, "th");
__builder.AddAttribute(270, "class", "col-rows");
__builder.AddContent(271, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Rows);
__builder.CloseElement();
__builder.AddMarkupContent(272, "\r\n                       ");
__builder.OpenElement(273, "th");
__builder.AddAttribute(274, "class", "col-fields");
__builder.AddContent(275, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Fields);
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(276, "\r\n               ");
__builder.OpenElement(277, "tbody");
            // GetDisplayItems fixes both the row order and the grouping. Each item is either a
            // group or a single statement, and every branch below reads item.Statements[0], so an
            // item with no statements would throw.
            foreach (var item in GetDisplayItems())
            {
                if (item.IsGroup)
                {
// A click anywhere on a group row toggles its expansion by GroupId, and the expand button's class
// mirrors IsExpanded. The row-call-block class and the marker icon appear when GroupHasError is
// true.
__builder.OpenElement(278, "tr");
__builder.AddAttribute(279, "class", "la-row la-row-group" + (
                        GroupHasError(item) ? " row-call-block" : string.Empty
                ));
__builder.AddAttribute(280, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleExpanded(item.GroupId)));
__builder.OpenElement(281, "td");
__builder.AddAttribute(282, "class", "col-num");
__builder.OpenElement(283, "span");
__builder.AddAttribute(284, "class", "expand-btn" + (
                            IsExpanded(item.GroupId) ? " expand-btn-expanded" : " expand-btn-collapsed"
                            ));
__builder.CloseElement();
                    if (GroupHasError(item))
                    {
__builder.AddMarkupContent(285, "<span class=\"parent-icon\">&#x25B8;</span>\r\n                                           ");
                    }
// The group's number cells show the first member's log line and script line.
__builder.AddContent(286, item.Statements[0].LogLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(287, "\r\n                           ");
__builder.OpenElement(288, "td");
__builder.AddAttribute(289, "class", "col-log-num");
__builder.AddContent(290, item.Statements[0].StartLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(291, "\r\n                           ");
__builder.OpenElement(292, "td");
__builder.AddAttribute(293, "class", "col-type");
__builder.OpenElement(294, "span");
__builder.AddAttribute(295, "class", "stmt-chip type-other");
// Groups always show the Other chip, whatever their members' statement types. The table cell holds
// the member count through the Text_CountStatements format string; for example, three members pass
// 3 as its only argument.
__builder.AddContent(296, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_Other);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(297, "\r\n                           ");
__builder.OpenElement(298, "td");
__builder.AddAttribute(299, "class", "col-table");
__builder.AddContent(300, string.Format(Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_CountStatements, item.Statements.Count));
__builder.CloseElement();
__builder.AddMarkupContent(301, "\r\n                           ");
__builder.OpenElement(302, "td");
__builder.AddAttribute(303, "class", "col-dur");
__builder.OpenElement(304, "span");
// The duration class suffix is whatever token FormatDurationBucket returns for the group's total
// milliseconds, while the text formats TotalDuration. Both must describe the same total for the
// colour and the text to agree.
__builder.AddAttribute(305, "class", "stmt-dur dur-" + FormatDurationBucket(item.TotalDurationMs));
__builder.AddContent(306, FormatDuration(item.TotalDuration));
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(307, "\r\n                           ");
__builder.OpenElement(308, "td");
__builder.AddAttribute(309, "class", "dur-bar-wrap");
__builder.AddContent(310, FormatPercentOfTotal(item.TotalDurationMs));
__builder.CloseElement();
// Group rows leave the Rows and Fields cells empty, as literal markup.
__builder.AddMarkupContent(311, "\r\n                           <td></td>\r\n                           <td></td>");
__builder.CloseElement();
                    // Members render as sibling rows right after the group row in the same tbody,
                    // not nested inside it, and only while IsExpanded(GroupId) is true.
                    if (IsExpanded(item.GroupId))
                    {
                        foreach (var stmt in item.Statements)
                        {
__builder.OpenElement(312, "tr");
// Only error statements get a real id; for example, LogLineNumber 57 gives "log-row-57". Every
// other row gets an empty id attribute.
__builder.AddAttribute(313, "id", IsErrorStatement(stmt) ? $"log-row-{stmt.LogLineNumber}" : string.Empty);
// The class pieces are joined with spaces even when a piece is empty, so rows can end with extra
// spaces. Browsers split class lists on whitespace, so this only affects the markup. Selection is
// matched by reference, so only the exact object held in selectedStatement is highlighted, not an
// equal copy.
__builder.AddAttribute(314, "class", "la-row la-row-clickable la-child-row" + (
                                            IsErrorStatement(stmt) ? " row-call-block" : string.Empty
                                        ) + " " + (
                                            ReferenceEquals(stmt, selectedStatement) ? " la-row-selected" : string.Empty
                                        ));
// Clicking a child row selects that statement for the details panel. The stop-propagation flag
// keeps the click from reaching any handlers on ancestor elements.
__builder.AddAttribute(315, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SelectStatementAsync(stmt)));
__builder.AddEventStopPropagationAttribute(316, "onclick", true);
__builder.OpenElement(317, "td");
__builder.AddAttribute(318, "class", "col-num");
                            if (IsErrorStatement(stmt))
                            {
__builder.AddMarkupContent(319, "<span class=\"parent-icon\">&#x25B8;</span>\r\n                                           ");
                            }
__builder.AddContent(320, stmt.LogLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(321, "\r\n                                       ");
__builder.OpenElement(322, "td");
__builder.AddAttribute(323, "class", "col-log-num");
__builder.AddContent(324, stmt.StartLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(325, "\r\n                                       ");
__builder.OpenElement(326, "td");
__builder.AddAttribute(327, "class", "col-type");
__builder.OpenElement(328, "span");
// The chip's class comes from GetStatementKindLabel applied to the statement type, while the
// visible text is the raw StatementType.
__builder.AddAttribute(329, "class", "stmt-chip " + GetStatementKindLabel(stmt.StatementType));
__builder.AddContent(330, stmt.StatementType);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(331, "\r\n                                       ");
__builder.OpenElement(332, "td");
__builder.AddAttribute(333, "class", "col-table");
__builder.AddContent(334, stmt.TableName ?? string.Empty);
__builder.CloseElement();
__builder.AddMarkupContent(335, "\r\n                                       ");
__builder.OpenElement(336, "td");
__builder.AddAttribute(337, "class", "col-dur");
__builder.OpenElement(338, "span");
__builder.AddAttribute(339, "class", "stmt-dur dur-" + FormatDurationBucket(stmt.DurationMs));
__builder.AddContent(340, FormatDuration(stmt.Duration));
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(341, "\r\n                                       ");
__builder.OpenElement(342, "td");
__builder.AddAttribute(343, "class", "dur-bar-wrap");
__builder.AddContent(344, FormatPercentOfTotal(stmt.DurationMs));
__builder.CloseElement();
// Group child rows also leave Rows and Fields empty, unlike call-block children and plain rows,
// which fill both.
__builder.AddMarkupContent(345, "\r\n                                       <td></td>\r\n                                       <td></td>");
__builder.CloseElement();
                        }
                    }
                }
                else
                {
                    // A non-group item is treated as holding one statement; only its first entry
                    // is rendered.
                    var stmt = item.Statements[0];
                    if (stmt.IsCallBlock)
                    {
// Call-block row: its click handler calls ToggleSelected with the log line number and does not
// call SelectStatementAsync, unlike plain rows. It also carries the GetSlowStatementClass result
// and leaves the type cell empty.
__builder.OpenElement(346, "tr");
__builder.AddAttribute(347, "id", IsErrorStatement(stmt) ? $"log-row-{stmt.LogLineNumber}" : string.Empty);
__builder.AddAttribute(348, "class", "la-row la-row-clickable la-root-row " + (
                                            GetSlowStatementClass(stmt)
                                        ) + " " + (
                                            IsErrorStatement(stmt) ? " row-call-block" : string.Empty
                                        ) + " " + (
                                            ReferenceEquals(stmt, selectedStatement) ? " la-row-selected" : string.Empty
                                        ));
__builder.AddAttribute(349, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ToggleSelected(stmt.LogLineNumber)));
__builder.OpenElement(350, "td");
__builder.AddAttribute(351, "class", "col-num");
__builder.OpenElement(352, "span");
// Expansion state for call blocks is keyed by log line number, not by object. Two call blocks with
// the same LogLineNumber would therefore open and close together.
__builder.AddAttribute(353, "class", "expand-btn" + (
                                        IsSelected(stmt.LogLineNumber) ? " expand-btn-expanded" : " expand-btn-collapsed"
                                        ));
__builder.CloseElement();
                        if (IsErrorStatement(stmt))
                        {
__builder.AddMarkupContent(354, "<span class=\"parent-icon\">&#x25B8;</span>\r\n                                           ");
                        }
__builder.AddContent(355, stmt.LogLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(356, "\r\n                                   ");
__builder.OpenElement(357, "td");
__builder.AddAttribute(358, "class", "col-log-num");
__builder.AddContent(359, stmt.StartLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(360, "\r\n                                   ");
// Call blocks show no type chip; the empty type cell is static markup.
__builder.AddMarkupContent(361, "<td class=\"col-type\"></td>");
__builder.OpenElement(362, "td");
__builder.AddAttribute(363, "class", "col-table");
__builder.AddContent(364, stmt.TableName ?? string.Empty);
__builder.CloseElement();
__builder.AddMarkupContent(365, "\r\n                                   ");
__builder.OpenElement(366, "td");
__builder.AddAttribute(367, "class", "col-dur");
__builder.OpenElement(368, "span");
__builder.AddAttribute(369, "class", "stmt-dur dur-" + FormatDurationBucket(stmt.DurationMs));
__builder.AddContent(370, FormatDuration(stmt.Duration));
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(371, "\r\n                                   ");
__builder.OpenElement(372, "td");
__builder.AddAttribute(373, "class", "dur-bar-wrap");
__builder.AddContent(374, FormatPercentOfTotal(stmt.DurationMs));
__builder.CloseElement();
__builder.AddMarkupContent(375, "\r\n                                   ");
__builder.OpenElement(376, "td");
__builder.AddAttribute(377, "class", "col-rows");
// A null count renders as an empty cell rather than 0, and present values use N0 grouping.
__builder.AddContent(378, stmt.LinesFetched?.ToString("N0") ?? string.Empty);
__builder.CloseElement();
__builder.AddMarkupContent(379, "\r\n                                   ");
__builder.OpenElement(380, "td");
__builder.AddAttribute(381, "class", "col-fields");
__builder.AddContent(382, stmt.FieldsFound?.ToString("N0") ?? string.Empty);
__builder.CloseElement();
__builder.CloseElement();
                        // Inner statements render only while IsSelected holds for this block's log
                        // line number. Like group members, they are emitted as sibling rows after
                        // the block's own row.
                        if (IsSelected(stmt.LogLineNumber))
                        {
                            foreach (var innerStmt in stmt.InnerStatements)
                            {
__builder.OpenElement(383, "tr");
// Inner rows follow the same id, class and selection rules as group child rows, but they also fill
// the Rows and Fields cells.
__builder.AddAttribute(384, "id", IsErrorStatement(innerStmt) ? $"log-row-{innerStmt.LogLineNumber}" : string.Empty);
__builder.AddAttribute(385, "class", "la-row la-row-clickable la-child-row" + (
                                                    IsErrorStatement(innerStmt) ? " row-call-block" : string.Empty
                                                ) + " " + (
                                                    ReferenceEquals(innerStmt, selectedStatement) ? " la-row-selected" : string.Empty
                                                ));
__builder.AddAttribute(386, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SelectStatementAsync(innerStmt)));
__builder.AddEventStopPropagationAttribute(387, "onclick", true);
__builder.OpenElement(388, "td");
__builder.AddAttribute(389, "class", "col-num");
                                if (IsErrorStatement(innerStmt))
                                {
__builder.AddMarkupContent(390, "<span class=\"parent-icon\">&#x25B8;</span>\r\n                                           ");
                                }
__builder.AddContent(391, innerStmt.LogLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(392, "\r\n                                               ");
__builder.OpenElement(393, "td");
__builder.AddAttribute(394, "class", "col-log-num");
__builder.AddContent(395, innerStmt.StartLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(396, "\r\n                                               ");
__builder.OpenElement(397, "td");
__builder.AddAttribute(398, "class", "col-type");
__builder.OpenElement(399, "span");
__builder.AddAttribute(400, "class", "stmt-chip " + GetStatementKindLabel(innerStmt.StatementType));
__builder.AddContent(401, innerStmt.StatementType);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(402, "\r\n                                               ");
__builder.OpenElement(403, "td");
__builder.AddAttribute(404, "class", "col-table");
__builder.AddContent(405, innerStmt.TableName ?? string.Empty);
__builder.CloseElement();
__builder.AddMarkupContent(406, "\r\n                                               ");
__builder.OpenElement(407, "td");
__builder.AddAttribute(408, "class", "col-dur");
__builder.OpenElement(409, "span");
__builder.AddAttribute(410, "class", "stmt-dur dur-" + FormatDurationBucket(innerStmt.DurationMs));
__builder.AddContent(411, FormatDuration(innerStmt.Duration));
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(412, "\r\n                                               ");
__builder.OpenElement(413, "td");
__builder.AddAttribute(414, "class", "dur-bar-wrap");
__builder.AddContent(415, FormatPercentOfTotal(innerStmt.DurationMs));
__builder.CloseElement();
__builder.AddMarkupContent(416, "\r\n                                               ");
__builder.OpenElement(417, "td");
__builder.AddAttribute(418, "class", "col-rows");
__builder.AddContent(419, innerStmt.LinesFetched?.ToString("N0") ?? string.Empty);
__builder.CloseElement();
__builder.AddMarkupContent(420, "\r\n                                               ");
__builder.OpenElement(421, "td");
__builder.AddAttribute(422, "class", "col-fields");
__builder.AddContent(423, innerStmt.FieldsFound?.ToString("N0") ?? string.Empty);
__builder.CloseElement();
__builder.CloseElement();
                            }
                        }
                    }
                    else
                    {
// Plain statement row: a click selects it for the details panel, with no stop-propagation flag. It
// gets the slow-statement class, the error id and marker when relevant, and all eight cells
// filled.
__builder.OpenElement(424, "tr");
__builder.AddAttribute(425, "id", IsErrorStatement(stmt) ? $"log-row-{stmt.LogLineNumber}" : string.Empty);
__builder.AddAttribute(426, "class", "la-row la-row-clickable la-root-row " + GetSlowStatementClass(stmt) + " " + (
                                            IsErrorStatement(stmt) ? " row-call-block" : string.Empty
                                        ) + " " + (
                                            ReferenceEquals(stmt, selectedStatement) ? " la-row-selected" : string.Empty
                                        ));
__builder.AddAttribute(427, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SelectStatementAsync(stmt)));
__builder.OpenElement(428, "td");
__builder.AddAttribute(429, "class", "col-num");
                        if (IsErrorStatement(stmt))
                        {
__builder.AddMarkupContent(430, "<span class=\"parent-icon\">&#x25B8;</span>\r\n                                           ");
                        }
__builder.AddContent(431, stmt.LogLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(432, "\r\n                                   ");
__builder.OpenElement(433, "td");
__builder.AddAttribute(434, "class", "col-log-num");
__builder.AddContent(435, stmt.StartLineNumber);
__builder.CloseElement();
__builder.AddMarkupContent(436, "\r\n                                   ");
__builder.OpenElement(437, "td");
__builder.AddAttribute(438, "class", "col-type");
__builder.OpenElement(439, "span");
__builder.AddAttribute(440, "class", "stmt-chip " + GetStatementKindLabel(stmt.StatementType));
__builder.AddContent(441, stmt.StatementType);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(442, "\r\n                                   ");
__builder.OpenElement(443, "td");
__builder.AddAttribute(444, "class", "col-table");
__builder.AddContent(445, stmt.TableName ?? string.Empty);
__builder.CloseElement();
__builder.AddMarkupContent(446, "\r\n                                   ");
__builder.OpenElement(447, "td");
__builder.AddAttribute(448, "class", "col-dur");
__builder.OpenElement(449, "span");
__builder.AddAttribute(450, "class", "stmt-dur dur-" + FormatDurationBucket(stmt.DurationMs));
__builder.AddContent(451, FormatDuration(stmt.Duration));
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(452, "\r\n                                   ");
__builder.OpenElement(453, "td");
__builder.AddAttribute(454, "class", "dur-bar-wrap");
__builder.AddContent(455, FormatPercentOfTotal(stmt.DurationMs));
__builder.CloseElement();
__builder.AddMarkupContent(456, "\r\n                                   ");
__builder.OpenElement(457, "td");
__builder.AddAttribute(458, "class", "col-rows");
__builder.AddContent(459, stmt.LinesFetched?.ToString("N0") ?? string.Empty);
__builder.CloseElement();
__builder.AddMarkupContent(460, "\r\n                                   ");
__builder.OpenElement(461, "td");
__builder.AddAttribute(462, "class", "col-fields");
__builder.AddContent(463, stmt.FieldsFound?.ToString("N0") ?? string.Empty);
__builder.CloseElement();
__builder.CloseElement();
                    }
                }
            }
// These four closes end the tbody, the table, the table wrapper and the outer log-analyzer div.
// The details panel below is therefore a sibling of log-analyzer, not a child of it.
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
            // The details panel renders only while selectedStatement is set. It disappears once
            // selectedStatement becomes null, for example after the close button's ClearSelection2
            // handler runs.
            if (selectedStatement != null)
            {
__builder.OpenElement(464, "div");
__builder.AddAttribute(465, "class", "la-detail");
__builder.OpenElement(466, "h2");
__builder.AddContent(467, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_StatementDetails);
__builder.CloseElement();
__builder.AddMarkupContent(468, "\r\n       ");
__builder.OpenElement(469, "div");
__builder.AddAttribute(470, "class", "detail-header");
__builder.OpenElement(471, "div");
__builder.AddAttribute(472, "class", "meta-chip-row");
__builder.OpenElement(473, "span");
// The large chip uses the same GetStatementKindLabel class mapping as the table rows, so a
// statement's colour matches in both places.
__builder.AddAttribute(474, "class", "stmt-chip big " + GetStatementKindLabel(selectedStatement.StatementType));
__builder.AddContent(475, selectedStatement.StatementType);
__builder.CloseElement();
                // The table name span is left out entirely, rather than shown blank, when
                // TableName is null.
                if (selectedStatement.TableName != null)
                {
__builder.OpenElement(476, "span");
__builder.AddAttribute(477, "class", "meta-meta");
__builder.AddContent(478, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_TableColon);
__builder.AddContent(479, " ");
__builder.AddContent(480, selectedStatement.TableName);
__builder.CloseElement();
                }
__builder.CloseElement();
__builder.AddMarkupContent(481, "\r\n               ");
__builder.OpenElement(482, "div");
__builder.AddAttribute(483, "class", "detail-meta");
__builder.OpenElement(484, "span");
// Text_ScriptLines receives the start and end script line numbers as its two arguments; the next
// span passes only the log line number to Text_LogLine.
__builder.AddContent(485, string.Format(Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_ScriptLines, selectedStatement.StartLineNumber, selectedStatement.EndLineNumber));
__builder.CloseElement();
__builder.AddMarkupContent(486, "\r\n ");
__builder.OpenElement(487, "span");
__builder.AddContent(488, string.Format(Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_LogLine, selectedStatement.LogLineNumber));
__builder.CloseElement();
__builder.AddMarkupContent(489, "\r\n ");
__builder.OpenElement(490, "span");
__builder.AddContent(491, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_DurationColon);
__builder.AddContent(492, " ");
__builder.AddContent(493, FormatDuration(selectedStatement.Duration));
__builder.CloseElement();
                // The rows line appears whenever LinesFetched has a value, including zero, and is
                // left out when it is null.
                if (selectedStatement.LinesFetched.HasValue)
                {
__builder.OpenElement(494, "span");
__builder.AddContent(495, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_RowsColon);
__builder.AddContent(496, " ");
__builder.AddContent(497, selectedStatement.LinesFetched.Value.ToString("N0"));
__builder.CloseElement();
                }
__builder.CloseElement();
__builder.AddMarkupContent(498, "\r\n               ");
__builder.OpenElement(499, "div");
__builder.AddAttribute(500, "class", "detail-text");
// Casting to MarkupString inserts selectedText as raw HTML, so any tags in it become elements
// rather than visible text. It is rendered for whatever statement is selected, with whatever it
// currently holds.
__builder.AddContent(501, (MarkupString)selectedText);
__builder.CloseElement();
                if (selectedStatement.FieldNames.Count > 0)
                {
__builder.OpenElement(502, "div");
__builder.AddAttribute(503, "class", "detail-fields");
__builder.OpenElement(504, "span");
__builder.AddContent(505, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_FieldsColon);
__builder.CloseElement();
__builder.AddMarkupContent(506, "\r\n                       ");
// Field names appear as one comma-separated line; for example, A, B and C give "A, B, C". The
// block is skipped when the list is empty.
__builder.AddContent(507, string.Join(", ", selectedStatement.FieldNames));
__builder.CloseElement();
                }
                if (selectedStatement.InfoMessages.Count > 0)
                {
__builder.OpenElement(508, "div");
__builder.AddAttribute(509, "class", "detail-info");
__builder.OpenElement(510, "span");
__builder.AddContent(511, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_InfoColon);
__builder.CloseElement();
                    foreach (var info in selectedStatement.InfoMessages)
                    {
__builder.OpenElement(512, "div");
// Each info message becomes its own chip. Messages that LooksLikeSqlStatement flags get the
// warning style and the rest get the info style. The text itself is added as encoded content.
__builder.AddAttribute(513, "class", LooksLikeSqlStatement(info) ? "info-msg info-msg-chip info-msg-warning" : "info-msg info-msg-chip info-msg-info");
__builder.AddContent(514, info);
__builder.CloseElement();
                    }
__builder.CloseElement();
                }
__builder.CloseElement();
__builder.AddMarkupContent(515, "\r\n       ");
__builder.OpenElement(516, "button");
__builder.AddAttribute(517, "class", "btn-close-detail");
// The close button's handler is ClearSelection2.
__builder.AddAttribute(518, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClearSelection2));
__builder.AddContent(519, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Button_Close);
__builder.CloseElement();
__builder.CloseElement();
            }
    }
}
