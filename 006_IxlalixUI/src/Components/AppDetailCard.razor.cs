/*
 * Loads one collector's app details and KPI data when the component initializes, then renders them
 * as a card of label/value rows. OnInitializedAsync fetches the collector, the first
 * AppInfoViewModel and the first KpiViewModel for CollectorId, and only then sets _loaded;
 * BuildRenderTree draws nothing until that flag is set. Most rows go through AddRow, which claims
 * eight consecutive sequence numbers, so each caller's sequence numbers step past that range.
 * Element names, class names and separators are all looked up from StringTable.
 */
using System.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components;

public class AppDetailCard : ComponentBase
{
    [Parameter]
    public string CollectorId { get; set; }
    /// <summary>
    /// Set only after every fetch finishes. Blazor can render while async initialization is still
    /// pending, so this flag keeps BuildRenderTree from drawing partial data.
    /// </summary>
    private bool _loaded;
    private CollectorViewModel _currentCollector { get; set; }
    private AppInfoViewModel _appInfo { get; set; }
    private KpiViewModel _appKpis { get; set; }
    [Inject]
    IAnalysisService _analysisService { get; set; }
    protected override async Task OnInitializedAsync()
    {
        _currentCollector = await _analysisService.GetCollector(CollectorId);

        // Only the first item of each view is kept. If a view returns nothing, the field stays
        // null, and every later read uses null-conditional access so rendering does not throw.
        _appInfo = (await _analysisService.GetViewAsync<AppInfoViewModel>(CollectorId, false)).FirstOrDefault();
        _appKpis = (await _analysisService.GetViewAsync<KpiViewModel>(CollectorId, false)).FirstOrDefault();
        _loaded = true;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!_loaded)
        {
            return;
        }

        string classAttribute = StringTable.bhg(-874726982);
        string cellClass = StringTable.bhg(-874740807);
        string rowBreak = StringTable.bhg(-874729636);
        string separator = StringTable.bhg(-874728412);
        string optionalSeparator = StringTable.bhg(-874729153);

        // Sequence numbers are fixed per position in the code, not per rendered item, so Blazor
        // can diff renders reliably.
        builder.OpenElement(0, StringTable.bhg(-874729285));
        builder.AddAttribute(1, classAttribute, StringTable.bhg(-874729285));
        builder.OpenElement(2, StringTable.bhg(-874729472));

        // AddRow uses sequence through sequence+7. Here the row takes 3–10, the break takes 11,
        // and the next row starts at 12.
        AddRow(builder, 3, AppInfoViewReources.Name, _appInfo?.Name, separator);
        builder.AddMarkupContent(11, rowBreak);
        AddRow(builder, 12, AppInfoViewReources.Title, _appInfo?.Title, separator);
        builder.AddMarkupContent(20, rowBreak);
        AddRow(builder, 21, AppInfoViewReources.AppId, _appInfo?.AppId, separator);
        builder.AddMarkupContent(29, rowBreak);
        AddRow(builder, 30, AppInfoViewReources.Description, _appInfo?.Description, separator);
        builder.AddMarkupContent(38, rowBreak);
        AddRow(builder, 39, AppInfoViewReources.Tags, _appInfo?.Tags, separator);

        // Optional rows have no break between them, so their ranges sit back to back: 47–54, then
        // 55–62. A skipped row keeps its numbers reserved, so later positions do not shift.
        if (!string.IsNullOrEmpty(_appInfo?.SpaceOrStream))
        {
            AddRow(builder, 47, AppInfoViewReources.SpaceOrStream, _appInfo?.SpaceOrStream, optionalSeparator);
        }
        if (!string.IsNullOrEmpty(_appInfo?.Owner))
        {
            AddRow(builder, 55, AppInfoViewReources.Owner, _appInfo?.Owner, optionalSeparator);
        }

        AddRow(builder, 63, AppInfoViewReources.Published, _appInfo?.Published, separator);
        // Publish time appears only when Published is true. A null info record and false both skip
        // it.
        if (_appInfo?.Published ?? false)
        {
            AddRow(builder, 71, AppInfoViewReources.PublishTime, _appInfo?.PublishTime, optionalSeparator);
        }

        AddRow(builder, 79, AppInfoViewReources.LastReloadTime, _appInfo?.LastReloadTime, separator);
        builder.AddMarkupContent(87, rowBreak);
        AddRow(builder, 88, AppInfoViewReources.HasSectionAccess, _appInfo?.HasSectionAccess, separator);
        builder.AddMarkupContent(96, rowBreak);
        AddRow(builder, 97, AppInfoViewReources.StateNames, _appInfo?.StateNames, separator);
        builder.AddMarkupContent(105, rowBreak);

        builder.OpenElement(106, StringTable.bhg(-874728460));
        builder.AddMarkupContent(107, StringTable.bhg(-874740813));
        builder.OpenElement(108, StringTable.bhg(-874728467));
        builder.AddAttribute(109, classAttribute, cellClass);
        // A missing KPI record passes -1 as the size to Formatter.ToBytesString instead of null.
        builder.AddContent(110, Formatter.ToBytesString(_appKpis?.DataModelSize ?? -1L, StringTable.bhg(-874731015)));
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(111, rowBreak);

        AddRow(builder, 112, AppInfoViewReources.HasSyntheticKey, _appInfo?.HasSyntheticKey, separator);
        builder.AddMarkupContent(120, rowBreak);
        AddRow(builder, 121, AppInfoViewReources.HasCircularReference, _appInfo?.HasCircularReference, separator);

        if (!string.IsNullOrEmpty(_appInfo?.Thumbnail))
        {
            // One specific table value maps to an empty string. Any other value keeps only its
            // last '/' segment, URL-decoded, so "img/my%20pic.png" becomes "my pic.png".
            string thumbnail = _appInfo?.Thumbnail == StringTable.bhg(-874740880)
                ? string.Empty
                : HttpUtility.UrlDecode(_appInfo.Thumbnail.Split('/').Last());
            AddRow(builder, 129, AppInfoViewReources.Thumbnail, thumbnail, optionalSeparator);
        }

        // The theme row is built inline rather than through AddRow because its value cell holds
        // two extra content items: a fixed string, and a marker that appears only when
        // ThemeIsMissing is true.
        if (!string.IsNullOrEmpty(_appInfo?.Theme))
        {
            builder.OpenElement(137, StringTable.bhg(-874728460));
            builder.OpenElement(138, StringTable.bhg(-874729961));
            builder.AddAttribute(139, classAttribute, cellClass);
            builder.AddContent(140, AppInfoViewReources.Theme);
            builder.CloseElement();
            builder.AddMarkupContent(141, optionalSeparator);
            builder.OpenElement(142, StringTable.bhg(-874728467));
            builder.AddAttribute(143, classAttribute, cellClass);
            builder.AddContent(144, _appInfo.Theme);
            builder.AddContent(145, StringTable.bhg(-874731138));
            builder.AddContent(146, _appInfo.ThemeIsMissing ? StringTable.bhg(-874740890) : string.Empty);
            builder.CloseElement();
            builder.CloseElement();
        }

        // Closes the inner element and then the outer element opened at the start, in reverse
        // order of opening.
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits one row element made of a label cell, the separator and a value cell. The separator is
    /// added as raw markup rather than as escaped text. Because value is an object, callers can
    /// pass strings, booleans or times directly.
    /// </summary>
    private static void AddRow(RenderTreeBuilder builder, int sequence, string label, object value, string separator)
    {
        string classAttribute = StringTable.bhg(-874726982);
        string cellClass = StringTable.bhg(-874740807);

        builder.OpenElement(sequence, StringTable.bhg(-874728460));
        builder.OpenElement(sequence + 1, StringTable.bhg(-874729961));
        builder.AddAttribute(sequence + 2, classAttribute, cellClass);
        builder.AddContent(sequence + 3, label);
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 4, separator);
        builder.OpenElement(sequence + 5, StringTable.bhg(-874728467));
        builder.AddAttribute(sequence + 6, classAttribute, cellClass);
        builder.AddContent(sequence + 7, value);
        builder.CloseElement();
        builder.CloseElement();
    }
}
