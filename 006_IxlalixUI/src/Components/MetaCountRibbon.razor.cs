/*
 * Renders shortcut ribbons that show per-bucket metadata counts and an analysis-flag count for one
 * collector, each linking to its analysis tab. The counts and the function lookup are loaded once
 * on initialization. Later renders recompute filtered counts and CSS classes from the shared
 * session filter state. The component subscribes to session-state notifications and navigation
 * changes so it re-renders when filters or the current tab change, and Dispose removes both
 * subscriptions.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components
{
    /// <summary>
    /// Shortcut ribbons to some selected tabs
    /// </summary>
    public partial class MetaCountRibbon : ComponentBase, IDisposable
    {
        [Inject]
        private SessionState? _globalState { get; set; }
        [Inject]
        private IAnalysisService? _analysisSvc { get; set; }
        [Inject]
        private NavigationManager? _navigator { get; set; }
        [Parameter]
        public string CollectorId { set; get; }
        [Parameter]
        public PageView PageView { set; get; }
        [CascadingParameter(Name = "OfflineAnalysis")]
        public bool OfflineAnalysis { set; get; } = false;

        [CascadingParameter]
        public List<AnalysisFlagViewModel>? Flags { set; get; }

        private int TotalFlagCount()
        {
            if(Flags is null)
            {
                return 0;
            }

            // Counts status notes rather than flags; a flag with null notes adds zero.
            return Flags.Sum(f => f.StatusNotes?.Count ?? 0);
        }

        private int AlertCount()
        {
            if (Flags is null)
            {
                return 0;
            }

            var ids = _globalState!.GetMetaIds(MetaCategory.AnalysisFlagNames)
                              .ToList();

            // With no flag names selected in the session, every note counts as an alert, so the
            // flag ribbon matches the total.
            if (ids.Count == 0)
            {
                return TotalFlagCount();
            }

            var alertIds = new HashSet<int>(ids.Select(m => m.Id));

            // Only flags whose referenced meta id is among the selected flag names contribute
            // their notes.
            return Flags.Where(f => alertIds.Contains(f.RefMetaIdId))
                        .Sum(f => f.StatusNotes?.Count ?? 0);
        }

        private string FlagRibbonLink()
        {
            return $"/{Routes.ANALYZE_FILE}/{CollectorId}{(OfflineAnalysis ? "/offline" : string.Empty)}";
        }

        private string FlagRibbonClass()
        {
            // The ribbon gets "_error" when the selection hides some notes, e.g. 3 selected of 5
            // total.
            if (AlertCount() >= TotalFlagCount())
            {
                return string.Empty;
            }
            return "_error";
        }

        private IEnumerable<MetaCountView> _metaCountList;
        private List<MetaCountView> _metaCountSummaryList;
        /// <summary>
        /// Maps each meta id to the names of its functions; FilteredMetasCount needs it to compute
        /// filtered bucket counts.
        /// </summary>
        private ILookup<int, string> _metaFunctions;
        private bool _loaded = false;

        protected override async Task OnInitializedAsync()
        {
            if (!_loaded)
            {
                var metaCounts = await _analysisSvc.GetViewAsync<MetaCountView>(CollectorId);
                // Model-table counts get no ribbon, and the rest are ordered by the bucket's
                // numeric enum value.
                _metaCountList = metaCounts.Where(x => x.Bucket != RibbonBucket.ModelTable)
                                           .OrderBy(x => (int)x.Bucket);

                var functions = await _analysisSvc.GetViewAsync<FunctionViewModel>(CollectorId);
                _metaFunctions = functions.ToLookup(x => x.MetaId.Id, x => x.Name);

                // Registering StateHasChanged with the session makes filter changes re-render the
                // ribbons; Dispose must remove it.
                _globalState.AddComponentToNotify(StateHasChanged);
                _navigator.LocationChanged += HandleLocationChanged;


                _loaded = true;
            }
        }

        /// <summary>
        /// Catch location changes to re-render this component
        /// </summary>
        private void HandleLocationChanged(object? sender, LocationChangedEventArgs e)
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            _globalState.RemoveComponentToNotify(StateHasChanged);
            _navigator.LocationChanged -= HandleLocationChanged;
        }

        private int FilteredMetasCount(MetaCountView metaTotal)
        {
            // With no model tables selected as a filter, the unfiltered total is shown as is.
            var noFilter = _globalState.GetMetaIds(MetaCategory.ModelTables)
                                         .Count() == 0;

            if (noFilter)
            {
                return metaTotal.TotalCount;
            }

            // The summary list is rebuilt on each call, so counts follow the current filter
            // selection.
            _metaCountSummaryList = _globalState.FilteredMetaCount(_metaFunctions!).ToList();

            var summaryData = _metaCountSummaryList.Find(x => x.Bucket == metaTotal.Bucket);

            if (summaryData is null)
            {
                // When the filtered summary has no entry for this bucket, this returns 0.
                return noFilter ? metaTotal.TotalCount : 0;
            }

            return summaryData.FilteredCount;
        }

        private string BucketName(RibbonBucket bucket)
        {
            var bucketName = bucket switch
            {
                RibbonBucket.Summary => "summary",
                RibbonBucket.Calcs => "expr",
                RibbonBucket.Metrics => "msr",
                RibbonBucket.Associations => "assoc",
                RibbonBucket.UnusedImp => "unused-implicit",
                RibbonBucket.VariablesUsed => "vars-used",
                RibbonBucket.VariablesDefined => "vars-defined",
                RibbonBucket.Formats => "formats",
                RibbonBucket.Caches => "cache",
                RibbonBucket.AnalysisFlags => "flags",
                RibbonBucket.ObjectMetrics => "logingage",
                RibbonBucket.ObjectActions => "actions",
                RibbonBucket.ObjectTriggers => "triggers",
                RibbonBucket.ObjectProperties => "properties",
                _ => "not-matched"
            };
            // The bucket segment comes from the switch above, and the "/offline" suffix is added
            // when the analysis is offline.
            return $"/{Routes.ANALYZE_FILE}/{CollectorId}/{bucketName}{(OfflineAnalysis ? "/offline" : string.Empty)}";
        }

        private string RibbonClass(string href)
        {
            // A ribbon is marked "_on" when its link ends with the name of the current page view.
            if (!(href.EndsWith(this.PageView.ToString())))
            {
                return string.Empty;
            }

            return "_on";
        }

        private string RibbonClass(MetaCountView metaTotal)
        {
            // "_error" marks a bucket whose filtered count is below its total, e.g. 12 of 20.
            if (FilteredMetasCount(metaTotal) >= metaTotal.TotalCount)
            {
                return string.Empty;
            }
            return "_error";
        }
    }
}
