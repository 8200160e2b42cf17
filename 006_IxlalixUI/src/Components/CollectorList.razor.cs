/*
 * Renders one table row per collector that belongs to the given app and, when Host is set, to that
 * collection server. Each row has action buttons, metric cells, a flag tooltip, a status cell with
 * a running stopwatch, a progress bar and the error text. OnParametersSet filters the cascaded
 * Collectors into _displayCollectors, which BuildRenderTree walks. LoadModel records in-flight ids
 * in _loadingCollections so a row shows its loaded-state controls before the service answers.
 * Every action handler ends by raising OnStateHasChanged so the parent can refresh the collectors.
 * The toast and the score dialog are captured as references during rendering, so the handlers can
 * only use them after the first render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.Dialogs;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Notifications;
using Buttons = Syncfusion.Blazor.Buttons;

namespace Ixlalix.UI.Components;

/// <summary>
/// Takes its data from a cascading collector list instead of fetching it, and sends every state
/// change back to the parent through OnStateHasChanged rather than reloading the list itself.
/// </summary>
public class CollectorList : ComponentBase
{
    /// <summary>
    /// Backing store for the cascaded Collectors. OnInitializedAsync requires it to be non-null.
    /// </summary>
    private IEnumerable<CollectorViewModel> _collectors;
    /// <summary>
    /// Set by the reference capture in BuildRenderTree and null until the first render completes.
    /// LoadModel shows it when a load fails.
    /// </summary>
    private SfToast _toast;
    /// <summary>
    /// Holds a deferred LINQ query, not a copy. Each enumeration, whether in BuildRenderTree,
    /// ShowProgress or LoadModel, reruns the filter against the current Collectors.
    /// </summary>
    private IEnumerable<CollectorViewModel> _displayCollectors;
    private AnalysisScoreBreakdownTableDialog _scoreBreakdownDialog;
    /// <summary>
    /// Ids whose AdminService.LoadModel call has not yet returned. Rendering treats these rows as
    /// loaded. It is a list, so two quick clicks add the id twice, and each completed call removes
    /// one occurrence.
    /// </summary>
    private List<string> _loadingCollections = new List<string>();
    /// <summary>
    /// Class string applied to every metric header and to every metric cell, where it is appended
    /// after other class strings, so header and body columns are styled alike.
    /// </summary>
    private string _metricColumnClass = StringTable.bhg(-874713587);

    /// <summary>
    /// The setter only stores the value. Filtering happens later, in OnParametersSet.
    /// </summary>
    [CascadingParameter]
    public IEnumerable<CollectorViewModel> Collectors
    {
        get => _collectors;
        set => _collectors = value;
    }

    /// <summary>
    /// Invoked with no argument after each load, unload and delete, so the parent receives the
    /// default string value, which is null.
    /// </summary>
    [Parameter]
    public EventCallback<string> OnStateHasChanged { get; set; }
    
    /// <summary>
    /// Only collectors whose AppId equals this value exactly (ordinal comparison) are displayed.
    /// </summary>
    [Parameter]
    public string AppId { get; set; }
        
    /// <summary>
    /// Passed through into the analysis page URL by ViewModel.
    /// </summary>
    [Parameter]
    public bool Offline { get; set; }
        
    /// <summary>
    /// Optional server filter. Trailing slashes are trimmed from Host only, and the comparison
    /// ignores case, so Host "srv01/" matches a CollectionServer of "SRV01".
    /// </summary>
    [Parameter] 
    public string Host { get; set; }

    [Inject]
    private IIxlalixConfigurationService IxlalixConfigurationService { get; set; }

    [Inject]
    private IAdminService AdminService { get; set; }

    [Inject]
    private IAnalysisService AnalysisService { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }
    
    private IxlalixConfiguration Configuration => IxlalixConfigurationService.GetConfiguration();

    /// <summary>
    /// Read from the configuration service on every access. BuildRenderTree reads it once for the
    /// header and again for each row, so a configuration change shows on the next render.
    /// </summary>
    private ProjectProperties ProjectProperties => IxlalixConfigurationService.GetProjectConfiguration().ProjectProperties;

    /// <summary>
    /// Emits, in order, the toast container, the table header, one row per displayed collector, and
    /// the score breakdown dialog. Sequence numbers are fixed constants, so Blazor can diff rows by
    /// position between renders. Header cells and row cells must stay in the same order for the
    /// columns to line up.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, StringTable.bhg(-874726976));
        builder.AddAttribute(1, StringTable.bhg(-874726982), StringTable.bhg(-874714638));
        builder.OpenComponent<SfToast>(2);
        builder.AddComponentParameter(3, StringTable.bhg(-874732945), 5000);
        builder.AddComponentParameter(4, StringTable.bhg(-874732963), true);
        builder.AddComponentParameter(5, StringTable.bhg(-874739044), StringTable.bhg(-874714666));
        builder.AddComponentParameter(6, StringTable.bhg(-874728474), StringTable.bhg(-874714699));
        builder.AddComponentParameter(7, StringTable.bhg(-874710056), string.Empty);
        builder.AddComponentParameter(8, StringTable.bhg(-874727719), StringTable.bhg(-874714717));
        // A render fragment supplies the toast with a ToastPosition child that has two position
        // parameters.
        builder.AddAttribute(9, StringTable.bhg(-874725807), (RenderFragment)(positionBuilder =>
        {
            positionBuilder.OpenComponent<ToastPosition>(10);
            positionBuilder.AddComponentParameter(11, StringTable.bhg(-874727746), StringTable.bhg(-874740912));
            positionBuilder.AddComponentParameter(12, StringTable.bhg(-874727768), StringTable.bhg(-874740923));
            positionBuilder.CloseComponent();
        }));
        // Stores the rendered toast instance in _toast once it exists. LoadModel relies on this to
        // show the failure message.
        builder.AddComponentReferenceCapture(13, toast => _toast = (SfToast)toast);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(14, StringTable.bhg(-874729485));

        // Start of the table. The header row below lists the action column first, then
        // description, start time, flags, the nine metric columns, status and the optional
        // progress column.
        builder.OpenElement(15, StringTable.bhg(-874726976));
        builder.AddAttribute(16, StringTable.bhg(-874728002), StringTable.bhg(-874714790));
        builder.OpenElement(17, StringTable.bhg(-874729285));
        builder.AddAttribute(18, StringTable.bhg(-874726982), StringTable.bhg(-874714819));
        builder.AddAttribute(19, StringTable.bhg(-874733306), StringTable.bhg(-874714867));
        builder.OpenElement(20, StringTable.bhg(-874730960));
        builder.OpenElement(21, StringTable.bhg(-874728460));
        builder.AddAttribute(22, StringTable.bhg(-874726982), StringTable.bhg(-874737825));
        builder.AddMarkupContent(23, StringTable.bhg(-874714896));
        builder.OpenElement(24, StringTable.bhg(-874729961));
        builder.AddContent(25, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Description);
        builder.CloseElement();
        builder.AddMarkupContent(26, StringTable.bhg(-874728412));
        builder.OpenElement(27, StringTable.bhg(-874729961));
        builder.AddContent(28, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Started);
        builder.CloseElement();
        builder.AddMarkupContent(29, StringTable.bhg(-874728412));
        builder.OpenElement(30, StringTable.bhg(-874729961));
        builder.AddContent(31, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Flags);
        builder.CloseElement();
        builder.AddMarkupContent(32, StringTable.bhg(-874728412));
        builder.OpenElement(33, StringTable.bhg(-874729961));
        builder.AddAttribute(34, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(35, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Memory);
        builder.CloseElement();
        builder.AddMarkupContent(36, StringTable.bhg(-874728412));
        builder.OpenElement(37, StringTable.bhg(-874729961));
        builder.AddAttribute(38, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(39, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Tables);
        builder.CloseElement();
        builder.AddMarkupContent(40, StringTable.bhg(-874728412));
        builder.OpenElement(41, StringTable.bhg(-874729961));
        builder.AddAttribute(42, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(43, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Rows);
        builder.CloseElement();
        builder.AddMarkupContent(44, StringTable.bhg(-874728412));
        builder.OpenElement(45, StringTable.bhg(-874729961));
        builder.AddAttribute(46, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(47, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Fields);
        builder.CloseElement();
        builder.AddMarkupContent(48, StringTable.bhg(-874728412));
        builder.OpenElement(49, StringTable.bhg(-874729961));
        builder.AddAttribute(50, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(51, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Sheets);
        builder.CloseElement();
        builder.AddMarkupContent(52, StringTable.bhg(-874728412));
        builder.OpenElement(53, StringTable.bhg(-874729961));
        builder.AddAttribute(54, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(55, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Viz);
        builder.CloseElement();
        builder.AddMarkupContent(56, StringTable.bhg(-874728412));
        builder.OpenElement(57, StringTable.bhg(-874729961));
        builder.AddAttribute(58, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(59, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Calctime);
        builder.CloseElement();
        builder.AddMarkupContent(60, StringTable.bhg(-874728412));
        builder.OpenElement(61, StringTable.bhg(-874729961));
        builder.AddAttribute(62, StringTable.bhg(-874726982), _metricColumnClass);
        builder.AddContent(63, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Reload);
        builder.CloseElement();
        builder.AddMarkupContent(64, StringTable.bhg(-874728412));
        builder.OpenElement(65, StringTable.bhg(-874729961));
        builder.AddAttribute(66, StringTable.bhg(-874726982), _metricColumnClass);
        // The score header text is blank when scores are hidden, but the cell is still emitted.
        // Rows also emit a cell in this position when scores are hidden, so the columns stay
        // aligned.
        builder.AddContent(67, ProjectProperties.ShowAnalysisScores ? Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Score : string.Empty);
        builder.CloseElement();
        builder.AddMarkupContent(68, StringTable.bhg(-874714926));
        builder.OpenElement(69, StringTable.bhg(-874729961));
        builder.AddContent(70, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Status);
        builder.CloseElement();
        // The progress header appears only while some displayed collector has a loaded model or a
        // load is in flight. The same rule is checked per row further down.
        if (ShowProgress())
        {
            builder.OpenElement(71, StringTable.bhg(-874729961));
            builder.AddContent(72, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Progress);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(73, StringTable.bhg(-874728531));
        builder.OpenElement(74, StringTable.bhg(-874729472));

        // Enumerating here reruns the AppId/Host filter against the current Collectors.
        foreach (var collector in _displayCollectors)
        {
            // Built for every row, even when scores are hidden. The score cell and its click
            // handler reuse this instance for the breakdown dialog.
            var analysisScore = new AnalysisScore(collector.KpiView, IxlalixConfigurationService.GetProjectConfiguration());

            builder.OpenElement(75, StringTable.bhg(-874728460));
            builder.OpenElement(76, StringTable.bhg(-874728467));
            builder.OpenElement(77, StringTable.bhg(-874726976));

            // Choosing the main action button: a loaded or loading row that is ready or errored
            // gets View; a loaded or loading row that is neither gets Cancel; a row that is
            // neither loaded nor loading gets Load.
            if (collector.ModelIsLoaded || _loadingCollections.Contains(collector.Id))
            {
                if (collector.IsReady || collector.IsError)
                {
                    builder.OpenComponent<Buttons.SfButton>(78);
                    builder.AddComponentParameter(79, StringTable.bhg(-874728474), StringTable.bhg(-874714971));
                    // This value is true only when IsReady is false, which inside this branch
                    // means an errored row.
                    builder.AddComponentParameter(80, StringTable.bhg(-874735635), collector?.IsReady == false);
                    builder.AddComponentParameter(81, StringTable.bhg(-874726835),
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel(collector?.Id)));
                    builder.AddComponentParameter(82, StringTable.bhg(-874735196), new Dictionary<string, object>
                    {
                        { StringTable.bhg(-874726782), Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonViewAnalysis_Description }
                    });
                    builder.AddAttribute(83, StringTable.bhg(-874725807), (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.AddContent(84, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonViewAnalysis_Label);
                    }));
                    builder.CloseComponent();
                }
                else
                {
                    // Cancel reuses UnloadModel, so cancelling a load evicts the collector and
                    // clears its cached analysis, exactly as Unload does.
                    builder.OpenComponent<Buttons.SfButton>(85);
                    builder.AddComponentParameter(86, StringTable.bhg(-874728474), StringTable.bhg(-874715012));
                    builder.AddComponentParameter(87, StringTable.bhg(-874726835),
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => UnloadModel(collector?.Id)));
                    builder.AddComponentParameter(88, StringTable.bhg(-874735196), new Dictionary<string, object>());
                    builder.AddAttribute(89, StringTable.bhg(-874725807), (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.AddContent(90, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonCancelAnalysis_Label);
                    }));
                    builder.CloseComponent();
                }
            }
            else
            {
                // After a click, LoadModel marks the row as loading before its first await, so the
                // re-render right after the click already shows this row's loaded-state button
                // instead of Load.
                builder.OpenComponent<Buttons.SfButton>(91);
                builder.AddComponentParameter(92, StringTable.bhg(-874728474), StringTable.bhg(-874715051));
                builder.AddComponentParameter(93, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => LoadModel(collector?.Id)));
                builder.AddComponentParameter(94, StringTable.bhg(-874735196), new Dictionary<string, object>
                {
                    { StringTable.bhg(-874726782), Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonLoadCollection_Description }
                });
                builder.AddAttribute(95, StringTable.bhg(-874725807), (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddContent(96, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonLoadCollection_Label);
                }));
                builder.CloseComponent();
            }

            // Delete is rendered for every row, whatever its load state or status.
            builder.OpenComponent<Buttons.SfButton>(97);
            builder.AddComponentParameter(98, StringTable.bhg(-874728474), StringTable.bhg(-874715087));
            builder.AddComponentParameter(99, StringTable.bhg(-874726835),
                EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteModel(collector?.Id)));
            builder.AddComponentParameter(100, StringTable.bhg(-874735196), new Dictionary<string, object>
            {
                { StringTable.bhg(-874726782), Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonDeleteCollection_Description }
            });
            builder.AddAttribute(101, StringTable.bhg(-874725807), (RenderFragment)(contentBuilder =>
            {
                contentBuilder.AddContent(102, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonDeleteCollection_Label);
            }));
            builder.CloseComponent();

            // Unload appears only when the model is loaded and Status is exactly "Ready". This is
            // a case-sensitive string check, separate from the IsReady flag used above.
            if (collector.ModelIsLoaded)
            {
                if (collector?.Status == "Ready")
                {
                    builder.OpenComponent<Buttons.SfButton>(103);
                    builder.AddComponentParameter(104, StringTable.bhg(-874728474), StringTable.bhg(-874715133));
                    builder.AddComponentParameter(105, StringTable.bhg(-874726835),
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => UnloadModel(collector?.Id)));
                    builder.AddComponentParameter(106, StringTable.bhg(-874735196), new Dictionary<string, object>
                    {
                        { StringTable.bhg(-874726782), Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonUnloadCollection_Description }
                    });
                    builder.AddAttribute(107, StringTable.bhg(-874725807), (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.AddContent(108, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ButtonUnloadCollection_Label);
                    }));
                    builder.CloseComponent();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(109, StringTable.bhg(-874729153));
            builder.OpenElement(110, StringTable.bhg(-874728467));
            builder.AddAttribute(111, StringTable.bhg(-874726982), StringTable.bhg(-874714145));
            builder.AddContent(112, collector?.Description);
            builder.CloseElement();
            builder.AddMarkupContent(113, StringTable.bhg(-874729153));
            builder.OpenElement(114, StringTable.bhg(-874728467));
            builder.AddAttribute(115, StringTable.bhg(-874726982), StringTable.bhg(-874714145));
            builder.AddContent(116, collector?.CreatedDateTime);
            builder.CloseElement();
            builder.AddMarkupContent(117, StringTable.bhg(-874729153));
            builder.OpenElement(118, StringTable.bhg(-874728467));
            builder.AddAttribute(119, StringTable.bhg(-874726982), StringTable.bhg(-874714145));
            // A FlagCount of -1 renders as an empty cell; any other value is shown. The tooltip
            // HTML follows the count and is wrapped in MarkupString, so it is inserted as raw
            // markup, not encoded text.
            builder.AddContent(120, collector?.FlagCount == -1 ? string.Empty : (object)collector?.FlagCount);
            builder.AddContent(121, StringTable.bhg(-874732670));
            builder.AddContent(122, new MarkupString(GetFlagTooltip(collector)));
            builder.CloseElement();

            // Metric cells are filled only when StaticByteSize is above -1; a zero size still
            // shows metrics. A size of -1 falls to the else branch, which emits empty placeholder
            // cells instead.
            if ((collector?.StaticByteSize ?? -1L) > -1L)
            {
                builder.OpenElement(123, StringTable.bhg(-874728467));
                builder.AddAttribute(124, StringTable.bhg(-874726982), StringTable.bhg(-874714166) + _metricColumnClass);
                builder.AddContent(125, Formatter.ToMBString(collector.StaticByteSize, string.Empty));
                builder.CloseElement();
                builder.AddMarkupContent(126, StringTable.bhg(-874729069));
                builder.OpenElement(127, StringTable.bhg(-874728467));
                builder.AddAttribute(128, StringTable.bhg(-874726982), StringTable.bhg(-874714186) + _metricColumnClass);
                builder.AddContent(129, collector.TableCount);
                builder.CloseElement();
                builder.AddMarkupContent(130, StringTable.bhg(-874729069));
                builder.OpenElement(131, StringTable.bhg(-874728467));
                builder.AddAttribute(132, StringTable.bhg(-874726982), StringTable.bhg(-874714186) + _metricColumnClass);
                builder.AddContent(133, collector.RowCount.ToString(StringTable.bhg(-874734612)));
                builder.CloseElement();
                builder.AddMarkupContent(134, StringTable.bhg(-874729069));
                builder.OpenElement(135, StringTable.bhg(-874728467));
                builder.AddAttribute(136, StringTable.bhg(-874726982), StringTable.bhg(-874714186) + _metricColumnClass);
                builder.AddContent(137, collector.FieldCount);
                builder.CloseElement();
                builder.AddMarkupContent(138, StringTable.bhg(-874729069));
                builder.OpenElement(139, StringTable.bhg(-874728467));
                builder.AddAttribute(140, StringTable.bhg(-874726982), StringTable.bhg(-874714186) + _metricColumnClass);
                // Negative sheet and viz counts render as blank cells, while 0 is shown as 0.
                builder.AddContent(141, collector.SheetCount >= 0 ? (object)collector.SheetCount : string.Empty);
                builder.CloseElement();
                builder.AddMarkupContent(142, StringTable.bhg(-874729069));
                builder.OpenElement(143, StringTable.bhg(-874728467));
                builder.AddAttribute(144, StringTable.bhg(-874726982), StringTable.bhg(-874714186) + _metricColumnClass);
                builder.AddContent(145, collector.VizCount >= 0 ? (object)collector.VizCount : string.Empty);
                builder.CloseElement();
                builder.AddMarkupContent(146, StringTable.bhg(-874729069));
                builder.OpenElement(147, StringTable.bhg(-874728467));
                builder.AddAttribute(148, StringTable.bhg(-874726982), StringTable.bhg(-874714186) + _metricColumnClass);
                // TotalCalcTime is divided by 1000 before formatting, so 2500 becomes 2.5. Zero or
                // a negative value renders blank.
                builder.AddContent(149, collector.TotalCalcTime > 0L
                    ? string.Format(StringTable.bhg(-874732678), collector.TotalCalcTime / 1000d)
                    : string.Empty);
                builder.CloseElement();
                builder.AddMarkupContent(150, StringTable.bhg(-874729069));
                builder.OpenElement(151, StringTable.bhg(-874728467));
                builder.AddAttribute(152, StringTable.bhg(-874726982), StringTable.bhg(-874714186) + _metricColumnClass);
                // Unlike the other metrics, a non-positive peak memory renders the Unknown label
                // rather than a blank cell.
                builder.AddContent(153, collector.ReloadPeakMemoryBytes > 0L
                    ? Formatter.ToMBString(collector.ReloadPeakMemoryBytes, string.Empty)
                    : Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Label_Unknown);
                builder.CloseElement();

                if (ProjectProperties.ShowAnalysisScores)
                {
                    var scoreValue = analysisScore.GetScore();
                    // Only a non-negative score gets a clickable cell. A negative score emits
                    // fixed markup in its place.
                    if (scoreValue >= 0)
                    {
                        builder.OpenElement(154, StringTable.bhg(-874728467));
                        builder.AddAttribute(155, StringTable.bhg(-874726982), StringTable.bhg(-874714219) + _metricColumnClass);
                        builder.OpenElement(156, StringTable.bhg(-874726729));
                        builder.AddAttribute(157, StringTable.bhg(-874726822), string.Empty);
                        // Clicking the score opens the breakdown dialog at the click coordinates,
                        // using this row's AnalysisScore. The next line suppresses the browser's
                        // default action for the same click.
                        builder.AddAttribute<MouseEventArgs>(158, StringTable.bhg(-874726835),
                            EventCallback.Factory.Create<MouseEventArgs>(this, args => OnShowScoreBreakdown(args, analysisScore)));
                        builder.AddEventPreventDefaultAttribute(159, StringTable.bhg(-874726835), true);
                        builder.AddAttribute(160, StringTable.bhg(-874726782), Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Text_ClickToShowDetails);
                        builder.AddContent(161, scoreValue);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.AddMarkupContent(162, StringTable.bhg(-874714251));
                    }
                }
                else
                {
                    // When scores are hidden, an empty cell still occupies the score column for
                    // rows that have metrics.
                    builder.OpenElement(154, StringTable.bhg(-874728467));
                    builder.AddAttribute(155, StringTable.bhg(-874726982), _metricColumnClass);
                    builder.CloseElement();
                }
            }
            else
            {
                // Nine empty cells, one for each metric column from Memory through Score, keep
                // rows without metrics aligned with the header.
                builder.OpenElement(163, StringTable.bhg(-874728467));
                builder.AddAttribute(164, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(165, StringTable.bhg(-874729069));
                builder.OpenElement(166, StringTable.bhg(-874728467));
                builder.AddAttribute(167, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(168, StringTable.bhg(-874729069));
                builder.OpenElement(169, StringTable.bhg(-874728467));
                builder.AddAttribute(170, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(171, StringTable.bhg(-874729069));
                builder.OpenElement(172, StringTable.bhg(-874728467));
                builder.AddAttribute(173, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(174, StringTable.bhg(-874729069));
                builder.OpenElement(175, StringTable.bhg(-874728467));
                builder.AddAttribute(176, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(177, StringTable.bhg(-874729069));
                builder.OpenElement(178, StringTable.bhg(-874728467));
                builder.AddAttribute(179, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(180, StringTable.bhg(-874729069));
                builder.OpenElement(181, StringTable.bhg(-874728467));
                builder.AddAttribute(182, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(183, StringTable.bhg(-874729069));
                builder.OpenElement(184, StringTable.bhg(-874728467));
                builder.AddAttribute(185, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
                builder.AddMarkupContent(186, StringTable.bhg(-874729069));
                builder.OpenElement(187, StringTable.bhg(-874728467));
                builder.AddAttribute(188, StringTable.bhg(-874726982), _metricColumnClass);
                builder.CloseElement();
            }

            // The stopwatch check runs twice per row: here for an extra cell, and again inside the
            // status cell.
            if (ShowStopwatch(collector))
            {
                builder.OpenElement(189, StringTable.bhg(-874728467));
                builder.AddAttribute(190, StringTable.bhg(-874726982), _metricColumnClass);
                builder.AddContent(191, StringTable.bhg(-874732670));
                builder.CloseElement();
            }

            builder.OpenElement(192, StringTable.bhg(-874728467));
            builder.AddAttribute(193, StringTable.bhg(-874726982), StringTable.bhg(-874714145));
            builder.AddContent(194, collector.Status);
            builder.AddMarkupContent(195, StringTable.bhg(-874714267));
            if (ShowStopwatch(collector))
            {
                builder.AddMarkupContent(196, StringTable.bhg(-874714283));
                builder.OpenComponent<StopwatchDisplay>(197);
                // Counts from LastStartDateTime, which LoadModel sets to the click time when a
                // load starts.
                builder.AddComponentParameter(198, StringTable.bhg(-874714387), collector.LastStartDateTime);
                builder.AddComponentParameter(199, StringTable.bhg(-874714403), 1);
                builder.CloseComponent();
            }
            builder.CloseElement();

            // The progress bar cell is emitted only for rows that are loaded or loading and whose
            // Status is not exactly "Error". Other rows emit no cell here.
            if (collector?.Status != "Error")
            {
                if (collector.ModelIsLoaded || _loadingCollections.Contains(collector.Id))
                {
                    builder.OpenElement(200, StringTable.bhg(-874728467));
                    builder.AddAttribute(201, StringTable.bhg(-874726982), StringTable.bhg(-874714145));
                    builder.OpenComponent<CollectionProgressBar>(202);
                    builder.AddComponentParameter(203, StringTable.bhg(-874714420), collector);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }

            // The error message is always the last cell of the row, empty when ErrorMessage is
            // null.
            builder.OpenElement(204, StringTable.bhg(-874728467));
            builder.AddAttribute(205, StringTable.bhg(-874726982), StringTable.bhg(-874714145));
            builder.AddContent(206, collector?.ErrorMessage);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(207, StringTable.bhg(-874714436));
        // A single dialog instance serves every row. Its reference is captured so
        // OnShowScoreBreakdown can call it.
        builder.OpenComponent<AnalysisScoreBreakdownTableDialog>(208);
        builder.AddComponentReferenceCapture(209, dialog => _scoreBreakdownDialog = (AnalysisScoreBreakdownTableDialog)dialog);
        builder.CloseComponent();
        builder.AddMarkupContent(210, StringTable.bhg(-874714436));
        builder.AddMarkupContent(211, StringTable.bhg(-874714441));
    }

    /// <summary>
    /// Runs each time the parent supplies parameters, including after OnStateHasChanged leads to a
    /// re-render, and rebuilds the deferred filter. On first render it runs after
    /// OnInitializedAsync has checked Collectors.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (string.IsNullOrEmpty(Host))
        {
            // With no Host, AppId is the only filter.
            _displayCollectors = Collectors.Where(c => c.AppId == AppId);
        }
        else
        {
            _displayCollectors = Collectors.Where(c =>
                c.AppId == AppId && c.CollectionServer.Equals(Host.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
        }
    }
    
    /// <summary>
    /// Blazor calls this before the first OnParametersSet, so a null cascaded list stops the
    /// component before filtering starts. The check does not run again on later parameter updates.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (Collectors == null)
            throw new ArgumentException(nameof(Collectors));
    }

    /// <summary>
    /// The Load button's callback returns void, so Blazor re-renders as soon as this method reaches
    /// its first await. By then the id is in _loadingCollections and the view model is marked
    /// loaded, so the row already shows the in-progress state. The parent is notified only after
    /// the service call finishes.
    /// </summary>
    private async void LoadModel(string collectorId)
    {
        _loadingCollections.Add(collectorId);
        // The filter yields the same instances held in Collectors, so the two assignments below
        // change the parent's view model directly.
        var vm = _displayCollectors.FirstOrDefault(x => x.Id == collectorId);
        if (vm != null)
        {
            vm.LastStartDateTime = DateTime.Now;
            vm.ModelIsLoaded = true;
        }

        // Returns whether the load succeeded. The id is removed from the in-flight list afterwards
        // whatever the result.
        var success = await AdminService.LoadModel(collectorId);

        _loadingCollections.Remove(collectorId);

        if (!success)
        {
            // On failure the toast is shown, then the parent refresh is held back for 5000 ms.
            await _toast.ShowAsync();
            await Task.Delay(5000);
        }

        await OnStateHasChanged.InvokeAsync();
    }

    /// <summary>
    /// Evicts the collector on the admin side, then drops this id from AnalysisService's cache so
    /// no cached analysis remains for it, then asks the parent to refresh.
    /// </summary>
    private async Task UnloadModel(string collectorId)
    {
        await AdminService.EvictCollector(collectorId);
        AnalysisService.RemoveFromCache(collectorId);
        await OnStateHasChanged.InvokeAsync();
    }

    /// <summary>
    /// Deletes through AdminService and then asks the parent to refresh. The row disappears only if
    /// the parent's new Collectors no longer contain it.
    /// </summary>
    private async Task DeleteModel(string collectorId)
    {
        await AdminService.DeleteCollector(collectorId);
        await OnStateHasChanged.InvokeAsync();
    }

    /// <summary>
    /// True when Status is neither "Ready" nor "Error" (exact match), the row is loaded or loading,
    /// and Progress is below 1. For example, Status "Loading", ModelIsLoaded true and Progress 0.4
    /// gives true; the same row at Progress 1 gives false.
    /// </summary>
    private bool ShowStopwatch(CollectorViewModel a)
    {
        var r = !new string[] { "Ready", "Error" }.Contains(a.Status)
                 && ((a.ModelIsLoaded || _loadingCollections.Contains(a.Id)) && a.Progress < 1);

        return r;
    }
        
    /// <summary>
    /// Enumerates the deferred filter once, stopping at the first loaded collector.
    /// </summary>
    private bool ShowProgress() =>
        _displayCollectors.Any(x => x.ModelIsLoaded) || _loadingCollections.Count > 0;

    /// <summary>
    /// The bool is interpolated with its default formatting, so the URL ends in offline=True or
    /// offline=False. The id is inserted as-is, with no encoding.
    /// </summary>
    private void ViewModel(string collectorId) => 
        NavigationManager.NavigateTo($"/analysis/{collectorId}?offline={Offline}");

    /// <summary>
    /// Builds the HTML for the flag tooltip. It returns an empty string when there are no flag
    /// counts. Otherwise it writes one line for each of Critical, Warning and Optimization, in that
    /// order and even when a count is zero. A scope warning is appended when the collection scope
    /// is not Full.
    /// </summary>
    private string GetFlagTooltip(CollectorViewModel a)
    {
        if (a.FlagTypeCounts == null || !a.FlagTypeCounts.Any())
            return string.Empty;

        // Groups flag types by the level AnalysisService assigns them and sums their counts. Types
        // A (Critical, 2), B (Critical, 3) and C (Warning, 1) give Critical 5, Warning 1 and no
        // Optimization group. The query is deferred, so each GetLevelText call reruns it.
        var levels = a.FlagTypeCounts
            .GroupBy(x => AnalysisService.GetFlagLevel(x.Type))
            .Select(g => new { Level = g.Key, Count = g.Sum(f => f.Count) });

        string GetLevelText(AnalysisFlagLevel level)
        {
            // A level with no group counts as 0.
            var count = levels.FirstOrDefault(x => x.Level == level)?.Count ?? 0;

            var name = level switch 
            { 
                AnalysisFlagLevel.Critical => "<strong>Critical</strong>", 
                AnalysisFlagLevel.Warning => "<strong>Warning</strong>", 
                AnalysisFlagLevel.Optimization => "<strong>Optimization</strong>", 
                _ => string.Empty 
            };

            // For a zero count the suffix is added after the bold level name, and the label and a
            // 0 count are still written.
            if (count == 0)
            {
                name += " flags not detected.";
            }
            
            var resources = Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ResourceManager;
            // The resource key is built from the enum name, for example Label_Warning. Its format
            // string receives the count as argument 0.
            var rawFormat = resources.GetString($"Label_{level}");
            var label = string.Format(rawFormat!, count);
            // Values are interpolated straight into the HTML without encoding. Each level ends
            // with a line break.
            var text = $@"<span class=""flag-tooltip-level"">{ name }</span> <em>{label}</em> <strong>{count}</strong><br/>";

            return text;
        }

        var tooltipText = string.Empty;

        tooltipText += GetLevelText(AnalysisFlagLevel.Critical);
        tooltipText += GetLevelText(AnalysisFlagLevel.Warning);
        tooltipText += GetLevelText(AnalysisFlagLevel.Optimization);

        const string heading = "Flags";

        // For any scope other than Full, a "Flags" heading and the formatted scope warning are
        // appended after the three level lines.
        if (a.CollectionScope != CollectionScope.Full)
        {
            var msg = Formatter.FormatString(Ixlalix.Shared.Resources.CollectorViewResources.Text_CollectionScopeWarningMessage, a.CollectionScope);

            tooltipText += @$"{heading}<br><em>{msg}</em>";
        }

        return tooltipText; 
    }

    /// <summary>
    /// Casting to MarkupString makes Blazor insert the message as raw HTML instead of encoded text.
    /// </summary>
    private RenderFragment MyRenderFragment(string message) => builder =>
    {
        builder.AddContent(0, (MarkupString)message);
    };

    /// <summary>
    /// Opens the shared breakdown dialog at the click's client coordinates with the row's score. It
    /// depends on _scoreBreakdownDialog having been captured during an earlier render.
    /// </summary>
    private async Task OnShowScoreBreakdown(MouseEventArgs args, AnalysisScore score)
    {
        await _scoreBreakdownDialog.ShowAtAsync(args.ClientX, args.ClientY, score);
    }
}
