/*
 * Renders a Tools drop-down button whose items act on the collector named by the cascading
 * CollectorId, and places three dialogs next to it. The render tree captures references to those
 * dialogs so that the selection handler can open them later. Two items carry a UrlPath, so the
 * button navigates for them, and their Ids match no branch in OnMenuItemSelected. The handler
 * dispatches on the other Ids: it opens a dialog, fetches the collector to build a URL, or builds
 * a report URL directly. New tabs are opened through a JavaScript function named openInNewTab.
 */
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.SplitButtons;
using Ixlalix.UI.Components.Dialogs;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components;

public class ToolsMenu : ComponentBase
{
    /// <summary>
    /// Each clickable item is disabled while this is null, which lets the selection handler treat
    /// it as non-null.
    /// </summary>
    [CascadingParameter] public string? CollectorId { get; set; }

    [CascadingParameter] public ApplicationState applicationState { get; set; } = null!;

    /// <summary>
    /// These are set by reference capture while the tree renders, so they are null until the first
    /// render finishes.
    /// </summary>
    private ScriptGeneratorDialog scriptGeneratorDialog = null!;
    private HtmlViewDialog htmlViewDialog = null!;
    private AppSizerDialog appSizerDialog = null!;

    [Inject] private IIxlalixConfigurationService configurationService { get; set; } = null!;
    [Inject] private IJSRuntime jsUtils { get; set; } = null!;
    [Inject] private IAnalysisService analysisService { get; set; } = null!;

    /// <summary>
    /// Sequence numbers are fixed per source position and increase through the method, so that
    /// Blazor can diff renders. Any new element needs its own number, and existing numbers must not
    /// be reused.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScriptGeneratorDialog>(0);
        builder.AddComponentParameter(1, "CollectorId", CollectorId);
        // This stores the rendered dialog instance so that OnMenuItemSelected can call Open on it.
        builder.AddComponentReferenceCapture(2, __value => scriptGeneratorDialog = (ScriptGeneratorDialog)__value);
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n    ");
        builder.OpenComponent<SfDropDownButton>(4);
        builder.AddComponentParameter(5, "Content", MenuResources.Menu_Tools);
        builder.AddComponentParameter(6, "IconCss", "icon-menu-more");
        builder.AddComponentParameter(7, "CssClass", "horizontal-menu-item");
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(builder2 =>
        {
            builder2.OpenComponent<DropDownButtonEvents>(9);
            // The callback is created with this component as its receiver, so Blazor re-renders
            // the menu after each selection.
            builder2.AddComponentParameter(10, "Selected", EventCallback.Factory.Create<MenuEventArgs>(this, OnMenuItemSelected));
            builder2.CloseComponent();
            builder2.AddMarkupContent(11, "\r\n            ");
            builder2.OpenComponent<DropDownMenuItems>(12);
            builder2.AddAttribute(13, "ChildContent", (RenderFragment)(builder3 =>
            {
                builder3.OpenComponent<DropDownMenuItem>(14);
                builder3.AddComponentParameter(15, "Text", MenuResources.Menu_ScriptGenerator);
                builder3.AddComponentParameter(16, "Id", "ScriptGenerator");
                builder3.AddComponentParameter(17, "Disabled", CollectorId == null);
                builder3.CloseComponent();
                builder3.AddMarkupContent(18, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(19);
                builder3.AddComponentParameter(20, "Text", MenuResources.Menu_ExportAnalysis);
                // This Id matches no branch in OnMenuItemSelected, so the item only follows its
                // UrlPath.
                builder3.AddComponentParameter(21, "Id", "icon-editor-dropdown-icon");
                // CollectorId is concatenated as is, so "c1" gives
                // "/Report/Index?CollectorId=c1&Format=zip". OpenReport uses the same route with
                // Format=html.
                builder3.AddComponentParameter(22, "UrlPath", "/Report/Index?CollectorId=" + CollectorId + "&Format=zip");
                builder3.AddComponentParameter(23, "Disabled", CollectorId == null);
                builder3.CloseComponent();
                builder3.AddMarkupContent(24, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(25);
                builder3.AddComponentParameter(26, "Text", MenuResources.Menu_Report);
                builder3.AddComponentParameter(27, "Id", "OpenReport");
                builder3.AddComponentParameter(28, "Disabled", CollectorId == null);
                builder3.CloseComponent();
                builder3.AddMarkupContent(29, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(30);
                builder3.AddComponentParameter(31, "Text", MenuResources.Menu_ApplicationSizer);
                builder3.AddComponentParameter(32, "Id", "AppSizer");
                builder3.AddComponentParameter(33, "Disabled", CollectorId == null);
                builder3.CloseComponent();
                builder3.AddMarkupContent(34, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(35);
                builder3.AddComponentParameter(36, "IsSeparator", true);
                builder3.CloseComponent();
                builder3.AddMarkupContent(37, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(38);
                builder3.AddComponentParameter(39, "Text", MenuResources.Menu_OpenApplication);
                builder3.AddComponentParameter(40, "Id", "OpenApp");
                builder3.AddComponentParameter(41, "Disabled", CollectorId == null);
                builder3.CloseComponent();
                builder3.AddMarkupContent(42, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(43);
                builder3.AddComponentParameter(44, "Text", MenuResources.Menu_DataModelViewer);
                builder3.AddComponentParameter(45, "Id", "OpenDataModel");
                builder3.AddComponentParameter(46, "Disabled", CollectorId == null);
                builder3.CloseComponent();
                builder3.AddMarkupContent(47, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(48);
                builder3.AddComponentParameter(49, "IsSeparator", true);
                builder3.CloseComponent();
                builder3.AddMarkupContent(50, "\r\n                ");
                builder3.OpenComponent<DropDownMenuItem>(51);
                builder3.AddComponentParameter(52, "Text", MenuResources.Menu_ExportCollection);
                builder3.AddComponentParameter(53, "Id", "icon-export-xlsx");
                // The URL has the same shape as the zip export but uses another route and
                // FileType=xlsx. For example, "c1" gives
                // "/Analysis/DownloadCollection?CollectorId=c1&FileType=xlsx".
                builder3.AddComponentParameter(54, "UrlPath", "/Analysis/DownloadCollection?CollectorId=" + CollectorId + "&FileType=xlsx");
                builder3.AddComponentParameter(55, "Disabled", CollectorId == null);
                builder3.CloseComponent();
            }));
            builder2.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(56, "\r\n    ");
        builder.AddMarkupContent(57, "    ");
        builder.OpenComponent<HtmlViewDialog>(58);
        builder.AddComponentParameter(59, "CollectorId", CollectorId);
        builder.AddComponentReferenceCapture(60, __value => htmlViewDialog = (HtmlViewDialog)__value);
        builder.CloseComponent();
        builder.AddMarkupContent(61, "\r\n    ");
        builder.OpenComponent<AppSizerDialog>(62);
        builder.AddComponentReferenceCapture(63, __value => appSizerDialog = (AppSizerDialog)__value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Each branch returns after handling its Id. Any Id that matches no branch, including the two
    /// UrlPath items and the separators, falls through and does nothing.
    /// </summary>
    private async void OnMenuItemSelected(MenuEventArgs args)
    {
        if (args.Item.Id == "ScriptGenerator")
        {
            // The null-conditional skips the call if the dialog reference has not been captured
            // yet.
            scriptGeneratorDialog?.Open();
            return;
        }

        if (args.Item.Id == "OpenDataModel")
        {
            // The null-forgiving operator relies on the item being disabled whenever CollectorId
            // is null. The collector is fetched so that ViewUtil can build the viewer URL from it.
            var collector = await analysisService.GetCollector(CollectorId!);
            OpenInNewTab(ViewUtil.GetDataModelViewerUrl(collector));
            return;
        }

        if (args.Item.Id == "OpenApp")
        {
            var collector = await analysisService.GetCollector(CollectorId!);
            OpenInNewTab(ViewUtil.GetAppUrl(collector));
            return;
        }

        if (args.Item.Id == "OpenReport")
        {
            // No service call is needed here because the report URL depends only on CollectorId.
            OpenInNewTab("/Report/Index?CollectorId=" + CollectorId + "&Format=html");
            return;
        }

        if (args.Item.Id == "AppSizer")
        {
            // Unlike the script generator, this Open is awaited and has no null check.
            await appSizerDialog.Open();
            return;
        }
    }

    /// <summary>
    /// The call is not awaited, so the method returns before the tab opens and any error from
    /// JavaScript is not observed here. The page must define an openInNewTab function that takes
    /// the URL and the target "_blank".
    /// </summary>
    public void OpenInNewTab(string url)
    {
        jsUtils.InvokeAsync<object>("openInNewTab", [url, "_blank"]);
    }
}
