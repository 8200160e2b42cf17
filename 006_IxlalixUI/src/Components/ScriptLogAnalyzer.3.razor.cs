/*
 * Renders the markup for the analyzer's tab strip and three of its tab bodies by hand with
 * RenderTreeBuilder, using hard-coded sequence numbers. BuildTabs opens six Syncfusion TabItem
 * components. Each gets a TabHeader with localized text and a method group as its ContentTemplate:
 * three are built here (upload, log contents, extracted script) and three come from
 * RenderAnalyzerContent, RenderContent and RenderLayout. Which tab starts selected depends on
 * HasNoLogLines() and HasParseSuccess(). The section builders read component fields such as
 * logContents, extractedScriptMarkup, fileName and isLoading. User actions go back to
 * LoadFilesAsync, HandleKeyDownAsync, GoToLineAsync, SendScriptTextAsync and SetGoToLineNumber.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Navigations;

namespace Ixlalix.UI.Components;

public partial class ScriptLogAnalyzer : ComponentBase
{
    /// <summary>
    /// Emits the six tabs in a fixed order. Sequence numbers must stay constant for each source
    /// position so the renderer's diff can match frames between renders. The gaps between tab
    /// numbers (for example 39 to 75) leave room for the numbers used inside the content builders;
    /// BuildUploadSection uses 40 to 74.
    /// </summary>
    private void BuildTabs(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TabItem>(34);
        // The upload tab is flagged selected when HasNoLogLines() is true. Every later tab is
        // flagged selected when HasParseSuccess() is true.
        builder.AddComponentParameter(35, "IsSelected", HasNoLogLines());
        // The header is an inline RenderFragment, so the TabItem invokes it with its own builder
        // (__builder4) rather than the outer one.
        builder.AddAttribute(36, "HeaderTemplate", (RenderFragment)(__builder4 =>
        {
            __builder4.OpenComponent<TabHeader>(37);
            __builder4.AddComponentParameter(38, "Text", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Tab_UploadLogfile);
            __builder4.CloseComponent();
        }));
        // Passing the method group as a RenderFragment defers BuildUploadSection until the TabItem
        // renders its content. The method then writes into the builder the TabItem supplies.
        builder.AddAttribute(39, "ContentTemplate", (RenderFragment)BuildUploadSection);
        builder.CloseComponent();
        builder.AddMarkupContent(75, "\n\n    ");
        builder.OpenComponent<TabItem>(76);
        builder.AddComponentParameter(77, "IsSelected", HasParseSuccess());
        builder.AddAttribute(78, "HeaderTemplate", (RenderFragment)(__builder4 =>
        {
            __builder4.OpenComponent<TabHeader>(79);
            __builder4.AddComponentParameter(80, "Text", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Tab_LogfileContents);
            __builder4.CloseComponent();
        }));
        builder.AddAttribute(81, "ContentTemplate", (RenderFragment)BuildLogContentsSection);
        builder.CloseComponent();
        builder.AddMarkupContent(134, "\n\n    ");
        builder.OpenComponent<TabItem>(135);
        builder.AddComponentParameter(136, "IsSelected", HasParseSuccess());
        builder.AddAttribute(137, "HeaderTemplate", (RenderFragment)(__builder4 =>
        {
            __builder4.OpenComponent<TabHeader>(138);
            __builder4.AddComponentParameter(139, "Text", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Tab_ExtractedScript);
            __builder4.CloseComponent();
        }));
        builder.AddAttribute(140, "ContentTemplate", (RenderFragment)BuildExtractedScriptSection);
        builder.CloseComponent();
        builder.AddMarkupContent(160, "\n\n    ");
        builder.OpenComponent<TabItem>(161);
        builder.AddComponentParameter(162, "IsSelected", HasParseSuccess());
        // Only this tab sets an explicit Index, here 3, which is its zero-based position among the
        // six tabs.
        builder.AddComponentParameter(163, "Index", 3);
        builder.AddAttribute(164, "HeaderTemplate", (RenderFragment)(__builder4 =>
        {
            __builder4.OpenComponent<TabHeader>(165);
            __builder4.AddComponentParameter(166, "Text", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Tab_Statements);
            __builder4.CloseComponent();
        }));
        builder.AddAttribute(167, "ContentTemplate", (RenderFragment)RenderAnalyzerContent);
        builder.CloseComponent();
        builder.AddMarkupContent(520, "\n\n    ");
        // Tab 5: Field Lineage
        builder.OpenComponent<TabItem>(521);
        builder.AddComponentParameter(522, "IsSelected", HasParseSuccess());
        builder.AddAttribute(523, "HeaderTemplate", (RenderFragment)(__builder4 =>
        {
            __builder4.OpenComponent<TabHeader>(524);
            __builder4.AddComponentParameter(525, "Text", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Tab_FieldLineage);
            __builder4.CloseComponent();
        }));
        builder.AddAttribute(526, "ContentTemplate", (RenderFragment)RenderContent);
        builder.CloseComponent();
        builder.AddMarkupContent(695, "\n\n    ");
        // Tab 6: Data Sources
        builder.OpenComponent<TabItem>(696);
        builder.AddComponentParameter(697, "IsSelected", HasParseSuccess());
        builder.AddAttribute(698, "HeaderTemplate", (RenderFragment)(__builder4 =>
        {
            __builder4.OpenComponent<TabHeader>(699);
            __builder4.AddComponentParameter(700, "Text", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Tab_DataSources);
            __builder4.CloseComponent();
        }));
        builder.AddAttribute(701, "ContentTemplate", (RenderFragment)RenderLayout);
        builder.CloseComponent();
    }


    private void BuildUploadSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "text");
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "input-group mb-3");
        builder.OpenElement(44, "label");
        builder.AddAttribute(45, "class", "form-label");
        builder.AddContent(46, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_UploadLogFile);
        builder.CloseElement();
        // The lastLogLines text is shown in danger styling under the label only when it is
        // non-empty.
        if (!string.IsNullOrEmpty(lastLogLines))
        {
            builder.OpenElement(47, "span");
            builder.AddAttribute(48, "class", "form-text text-danger");
            builder.AddContent(49, lastLogLines);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(50, "\n");
        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "class", "fileDoc");
        builder.OpenComponent<InputFile>(53);
        // Selecting or dropping a file raises InputFile's OnChange, which is routed to
        // LoadFilesAsync with the InputFileChangeEventArgs.
        builder.AddComponentParameter(54, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, LoadFilesAsync));
        builder.AddComponentParameter(55, "style", "width: 100%; padding: 12px; font-family: inherit; font-size: 1.2rem;");
        builder.AddComponentParameter(56, "class", "form-control");
        // Binding disabled to isLoading blocks a second upload while that flag is set.
        builder.AddComponentParameter(57, "disabled", isLoading);
        builder.CloseComponent();
        builder.AddMarkupContent(58, "\n        ");
        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "dropzone");
        builder.AddMarkupContent(61, "\n            ");
        // The paragraph, the newline and the drag-and-drop text are nested inside the icon
        // element. The three CloseElement calls after the hint span close the i, the dropzone div
        // and the fileDoc div in that order.
        builder.OpenElement(62, "i");
        builder.AddAttribute(63, "class", "bi bi-cloud-arrow-up dropzone-icon");
        builder.OpenElement(64, "p");
        builder.AddContent(65, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_ClickToUpload);
        builder.CloseElement();
        builder.AddContent(66, Environment.NewLine);
        builder.AddContent(67, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_OrDragAndDrop);
        builder.AddMarkupContent(68, "\n            ");
        builder.OpenElement(69, "span");
        builder.AddAttribute(70, "class", "hint");
        builder.AddContent(71, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_ScriptLogFiles);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // A non-empty fileName is shown in danger styling after the drop zone, inside the outer
        // text div, which the final CloseElement closes.
        if (!string.IsNullOrEmpty(fileName))
        {
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "form-text text-danger");
            builder.AddContent(74, fileName);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private void BuildLogContentsSection(RenderTreeBuilder builder)
    {
        // Nothing is emitted for this tab until logContents holds text. An empty tab body is
        // rendered for null or empty contents.
        if (!string.IsNullOrEmpty(logContents))
        {
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "text");
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "input-group mb-3");
            builder.OpenElement(86, "label");
            builder.AddContent(87, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_LogContents);
            builder.CloseElement();
            builder.AddMarkupContent(88, "\n            ");
            builder.OpenElement(89, "span");
            builder.AddAttribute(90, "class", "form-text");
            // The line count comes from activeTab, formatted with "N0" in the current culture, so
            // 12345 shows as "12,345" under en-US.
            builder.AddContent(91, string.Format(Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Text_CountLines, activeTab.ToString("N0")));
            builder.CloseElement();
            builder.AddMarkupContent(92, "\n            ");
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "class", "input-group");
            builder.OpenElement(95, "label");
            builder.AddAttribute(96, "class", "input-group-text");
            builder.AddContent(97, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_GoToLine);
            builder.CloseElement();
            builder.AddMarkupContent(98, "\n                ");
            builder.OpenElement(99, "input");
            builder.AddAttribute(100, "type", "number");
            builder.AddAttribute(101, "min", "1");
            // The upper bound of the number box is the same activeTab value shown as the line
            // count. The lower bound of 1 matches the 1-based line ids below.
            builder.AddAttribute(102, "max", activeTab);
            builder.AddAttribute(103, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDownAsync));
            builder.AddAttribute(104, "id", "goToLineNumber");
            builder.AddAttribute(105, "class", "form-control");
            // Together with the onchange binder and SetUpdatesAttributeName, this forms a two-way
            // binding of goToLineNumber, parsed and formatted with the invariant culture. The
            // value therefore does not depend on the user's locale.
            builder.AddAttribute(106, "value", BindConverter.FormatValue(goToLineNumber, System.Globalization.CultureInfo.InvariantCulture));
            builder.AddAttribute<ChangeEventArgs>(107, "onchange", EventCallback.Factory.CreateBinder(this, SetGoToLineNumber, goToLineNumber, System.Globalization.CultureInfo.InvariantCulture));
            // Declares that onchange updates the value attribute, so the renderer treats the
            // browser's edited value as already applied when it diffs.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(108, "\n                ");
            builder.OpenElement(109, "button");
            builder.AddAttribute(110, "class", "btn btn-outline-secondary");
            builder.AddAttribute(111, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToLineAsync));
            builder.AddAttribute(112, "title", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Title_GoToLine);
            builder.AddContent(113, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Button_Go);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(114, "\n            ");
            builder.OpenElement(115, "div");
            builder.AddAttribute(116, "class", "table-responsiveyx");
            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "chartArea" + (!HasNoLogLines() ? " blazor-dark-theme" : string.Empty));
            builder.OpenElement(119, "div");
            builder.AddAttribute(120, "class", "prettyprint chart-explorer-code-snippet lang-cs");
            builder.OpenElement(121, "pre");
            builder.AddAttribute(122, "class", "linenums");
            builder.OpenElement(123, "code");

            // Splitting on '\n' and trimming a trailing '\r' from each piece handles both LF and
            // CRLF files. For example, "a\r\nb\n" becomes "a", "b" and a final empty line, giving
            // three numbered rows.
            string[] lines = logContents.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                // Each row reuses sequence numbers 124 to 133 on every pass of the loop, which the
                // renderer accepts because the rows carry no keys. Rows are matched by position.
                builder.OpenElement(124, "div");
                // The ids run "line1", "line2" and so on, one per row. This yields the 1-based
                // targets that the go-to-line input refers to.
                builder.AddAttribute(125, "id", "line" + (i + 1).ToString());
                builder.OpenElement(126, "span");
                builder.AddAttribute(127, "class", "linenum");
                builder.AddContent(128, i + 1);
                builder.CloseElement();
                builder.AddMarkupContent(129, "<span class=\"warning\"></span>");
                builder.OpenElement(130, "span");
                builder.AddAttribute(131, "class", "loc");
                builder.OpenElement(132, "span");
                // AddContent HTML-encodes the text, so log lines containing angle brackets show
                // literally instead of being parsed as markup.
                builder.AddContent(133, lines[i].TrimEnd('\r'));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // These six calls close, in order, the code, pre, prettyprint div, chartArea div,
            // table-responsiveyx div and the outer text div opened at the top of the branch.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// This is the setter for the onchange binder. It receives the parsed number, or null when the
    /// box is cleared, and only stores it; navigation happens in GoToLineAsync or
    /// HandleKeyDownAsync.
    /// </summary>
    private void SetGoToLineNumber(int? lineNumber)
    {
        goToLineNumber = lineNumber;
    }

    private void BuildExtractedScriptSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(141, "div");
        builder.AddAttribute(142, "class", "text");
        builder.OpenElement(143, "div");
        builder.AddAttribute(144, "class", "input-group mb-3");
        builder.OpenElement(145, "label");
        builder.AddContent(146, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Label_ExtractedScript);
        builder.CloseElement();
        builder.AddMarkupContent(147, "\n        ");
        builder.OpenElement(148, "div");
        builder.OpenElement(149, "button");
        builder.AddAttribute(150, "class", "btn btn-outline-secondary");
        // The copy button delegates to SendScriptTextAsync and passes no script text through the
        // element itself.
        builder.AddAttribute(151, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendScriptTextAsync));
        builder.AddAttribute(152, "title", Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Title_CopyToClipboard);
        builder.AddContent(153, Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources.Button_Copy);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(154, "\n");
        builder.OpenElement(155, "div");
        builder.AddAttribute(156, "class", "table-responsiveyx");
        builder.OpenElement(157, "div");
        builder.AddAttribute(158, "class", "chartArea" + (!HasNoLogLines() ? " blazor-dark-theme" : string.Empty));
        // Casting to MarkupString inserts extractedScriptMarkup as raw HTML without encoding. This
        // differs from the log lines, so the field is expected to already contain finished markup.
        builder.AddContent(159, (MarkupString)extractedScriptMarkup);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
