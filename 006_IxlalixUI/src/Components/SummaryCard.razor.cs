/*
 * Renders an analysis summary for one collector as a set of cards. There is a header with table,
 * field and row counts, one card per flag category listing each flag type with its count, a memory
 * footer, a calculation-time footer and a level legend. OnInitializedAsync loads the KPI view, app
 * info and collector through IAnalysisService, wraps the cascaded Flags list in a
 * FlagViewContainerViewModel and then sets _isLoaded. Until then BuildRenderTree emits only a
 * loading message. Each card body is a RenderFragment method passed to an SfCard or CardContent,
 * and every category list goes through RenderFlagList, which reads _flagVm, _collectorViewModel
 * and the services for level classes and auto-fix markers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Helpers;
using Ixlalix.UI.Service;
using Ixlalix.UI.Resources.Components;
using Ixlalix.UI.Resources.Pages.Analyze;
using Syncfusion.Blazor.Cards;
using Formatter = Ixlalix.Shared.Helpers.Formatter;

namespace Ixlalix.UI.Components
{
    /// <summary>
    /// All private state is filled once in OnInitializedAsync and then only read by the render
    /// methods below.
    /// </summary>
    public class SummaryCard : ComponentBase
    {
        /// <summary>
        /// Cascaded from an ancestor; passed to every analysis-service call and chart component,
        /// and built into the attribute of each flag list.
        /// </summary>
        [CascadingParameter]
        public string? CollectorId { get; set; }
        /// <summary>
        /// Cascaded flag list; read once at initialization into _flagVm, whose Flags are later
        /// filtered for the auto-fix check.
        /// </summary>
        [CascadingParameter]
        public List<AnalysisFlagViewModel>? Flags { get; set; }
        /// <summary>
        /// Not a parameter: OnInitializedAsync overwrites it with the first AppInfoViewModel
        /// returned by the analysis service, or null if none; the performance footer reads its
        /// Published flag.
        /// </summary>
        public AppInfoViewModel? AppInfo { get; set; }

        [Inject]
        private IFeatureService Features { get; set; }
        [Inject]
        private IApplicationStateService AppState { get; set; }
        [Inject]
        private IIxlalixConfigurationService IxlalixConfig { get; set; }
        [Inject]
        private IFlagApplyService FlagApplyService { get; set; }
        [Inject]
        private IAnalysisService AnalysisService { get; set; }

        /// <summary>
        /// Stays false until every load in OnInitializedAsync has finished, so the render methods
        /// that dereference _collectorViewModel and _flagVm with ! only run after those fields are
        /// assigned.
        /// </summary>
        private bool _isLoaded = false;
        private KpiViewModel? _kpiViewModel;
        private CollectorViewModel? _collectorViewModel;
        private FlagViewContainerViewModel? _flagVm;
        /// <summary>
        /// A missing collector is treated as an unpublished app, so false is passed to the feature
        /// check.
        /// </summary>
        private bool IsAutoFixAvailable() => Features.CanUseAutoFix(_collectorViewModel?.AppIsPublished ?? false);

        /// <summary>
        /// Three sequential awaits; Blazor renders once while the first is pending, showing the
        /// loading message, and again after the method completes. Each view call returns a list and
        /// only its first element is kept, so an empty result leaves the KPI view or AppInfo null;
        /// the render code reads them with ?. or an explicit null check.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            var kpiViewModelTemp = (await AnalysisService.GetViewAsync<KpiViewModel>(CollectorId, false));
            _kpiViewModel = kpiViewModelTemp.FirstOrDefault();
            var appInfoViewModelTemp = (await AnalysisService.GetViewAsync<AppInfoViewModel>(CollectorId, false));
            AppInfo = appInfoViewModelTemp.FirstOrDefault();

            CollectorViewModel? collector = await AnalysisService.GetCollector(CollectorId);
            _collectorViewModel = collector;

            // The container wraps the list reference cascaded at this point; GetFlags and the
            // auto-fix check read flags from here, not from Flags.
            _flagVm = new FlagViewContainerViewModel { Flags = Flags };
            // Set last so the loading state covers all three service calls.
            _isLoaded = true;
        }

        /// <summary>
        /// Custom flags are looked up by TypeKey, built-in ones by Type. Debug, Info and Warning
        /// map to a priority CSS class, and any other level yields an empty class. For example, a
        /// built-in type whose level is Warning gets "priority-warning".
        /// </summary>
        private string GetLevelClass(FlagViewContainerViewModel.TypeCount tc) =>
            tc.IsCustomFlag
                ? AnalysisService.GetCustomFlagLevel(tc.TypeKey!) switch
                {
                    AnalysisFlagLevel.Debug => "priority-debug",
                    AnalysisFlagLevel.Info => "priority-info",
                    AnalysisFlagLevel.Warning => "priority-warning",
                    _ => string.Empty
                }
                : AnalysisService.GetFlagLevel(tc.Type) switch
                {
                    AnalysisFlagLevel.Debug => "priority-debug",
                    AnalysisFlagLevel.Info => "priority-info",
                    AnalysisFlagLevel.Warning => "priority-warning",
                    _ => string.Empty
                };
        /// <summary>
        /// The sort key is the localized name of Type, not the text from GetFlagDisplayName, so all
        /// rows of type CustomFlagMatch share one key; OrderBy is stable, so those rows keep the
        /// order GetTypesCount returned.
        /// </summary>
        private IEnumerable<FlagViewContainerViewModel.TypeCount> GetFlags(AnalysisFlagCategory category) => _flagVm!.GetTypesCount(category).OrderBy(x => LocalizeHelper.GetString(x.Type));

        /// <summary>
        /// Branches on Type == CustomFlagMatch, while GetLevelClass branches on IsCustomFlag;
        /// TypeKey is asserted non-null for that type.
        /// </summary>
        private string GetFlagDisplayName(FlagViewContainerViewModel.TypeCount x) =>
            x.Type == AnalysisFlagType.CustomFlagMatch
                ? x.TypeKey!
                : LocalizeHelper.GetString(x.Type);

        /// <summary>
        /// Asks the apply service whether a fix for this flag type exists for the collector's
        /// version; called only from the auto-fix check in RenderFlagList, after loading.
        /// </summary>
        private bool IsFixImplemented(AnalysisFlagViewModel flag) =>
            FlagApplyService.IsImplemented(flag.Type, _collectorViewModel!.CollectorVersion);

        /// <summary>
        /// Sequence numbers are literals tied to code positions. Blazor's diff depends on each
        /// position keeping its number across renders, so new frames need new numbers rather than
        /// shifted existing ones. Nested content is passed as RenderFragment method groups, so
        /// their numbers live in those methods.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Before initialization completes, only the loading component is emitted and none of
            // the fields below are read.
            if (!_isLoaded)
            {
                builder.OpenComponent<LoadingMessage>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, StringTable.bhg(-874726976));
            builder.AddAttribute(2, StringTable.bhg(-874728002), StringTable.bhg(-874747390));
            builder.AddAttribute(3, StringTable.bhg(-874726982), StringTable.bhg(-874740418));

            // Header card; its body comes from RenderHeaderCard and RenderHeaderContent.
            builder.OpenComponent<SfCard>(4);
            builder.AddComponentParameter(5, StringTable.bhg(-874728474), StringTable.bhg(-874748432));
            builder.AddAttribute(6, StringTable.bhg(-874725807), (RenderFragment)RenderHeaderCard);
            builder.CloseComponent();

            builder.AddMarkupContent(14, StringTable.bhg(-874736825));

            // Horizontal card holding all category cards, built by RenderCategoryCards.
            builder.OpenComponent<SfCard>(15);
            builder.AddComponentParameter(16, StringTable.bhg(-874720544), CardOrientation.Horizontal);
            builder.AddComponentParameter(17, StringTable.bhg(-874728474), StringTable.bhg(-874748432));
            builder.AddAttribute(18, StringTable.bhg(-874725807), (RenderFragment)RenderCategoryCards);
            builder.CloseComponent();

            builder.AddMarkupContent(170, StringTable.bhg(-874728531));

            // Legend with one element per level, Debug, Info and Warning in that order, each
            // labelled with the localized level name.
            builder.OpenElement(171, StringTable.bhg(-874726976));
            builder.AddAttribute(172, StringTable.bhg(-874726982), StringTable.bhg(-874748441));
            builder.OpenElement(173, StringTable.bhg(-874726724));
            builder.AddAttribute(174, StringTable.bhg(-874726982), StringTable.bhg(-874748457));
            builder.AddContent(175, LocalizeHelper.GetString(AnalysisFlagLevel.Debug));
            builder.CloseElement();
            builder.AddMarkupContent(176, StringTable.bhg(-874729636));
            builder.OpenElement(177, StringTable.bhg(-874726724));
            builder.AddAttribute(178, StringTable.bhg(-874726982), StringTable.bhg(-874748505));
            builder.AddContent(179, LocalizeHelper.GetString(AnalysisFlagLevel.Info));
            builder.CloseElement();
            builder.AddMarkupContent(180, StringTable.bhg(-874729636));
            builder.OpenElement(181, StringTable.bhg(-874726724));
            builder.AddAttribute(182, StringTable.bhg(-874726982), StringTable.bhg(-874748558));
            builder.AddContent(183, LocalizeHelper.GetString(AnalysisFlagLevel.Warning));
            builder.CloseElement();
            builder.CloseElement();

            // Closes the outer element opened first in this method.
            builder.CloseElement();
            builder.AddMarkupContent(184, StringTable.bhg(-874729517));
            builder.AddMarkupContent(185, StringTable.bhg(-874748612));
        }

        private void RenderHeaderCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardContent>(7);
            builder.AddAttribute(8, StringTable.bhg(-874725807), (RenderFragment)RenderHeaderContent);
            builder.CloseComponent();
        }

        private void RenderHeaderContent(RenderTreeBuilder builder)
        {
            // The license notice appears only when the collector is unlicensed and has unprocessed
            // personal sheets. For example, unlicensed with 3 sheets shows the notice formatted
            // with 3, while a licensed collector or 0 sheets skips it.
            if (!_collectorViewModel!.CollectorIsLicensed && _collectorViewModel.UnProcessedPersonalSheets > 0)
            {
                builder.OpenElement(9, StringTable.bhg(-874727064));
                builder.AddAttribute(10, StringTable.bhg(-874726982), StringTable.bhg(-874729188));
                builder.AddContent(11, Formatter.FormatString(StringTable.bhg(-874748836), new object?[] { _collectorViewModel?.UnProcessedPersonalSheets }));
                builder.CloseElement();
            }

            builder.OpenElement(12, StringTable.bhg(-874727064));
            // Cast to MarkupString so markup in the resource text is emitted as HTML. A null KPI
            // view passes three nulls to the formatter.
            builder.AddContent(13, (MarkupString)Formatter.FormatString(PageAnalysis.Text_Summary_HeaderCount,
                new object?[] { _kpiViewModel?.TableCount, _kpiViewModel?.FieldCount, _kpiViewModel?.RowCount }));
            builder.CloseElement();
        }

        private void RenderCategoryCards(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardContent>(19);
            builder.AddAttribute(20, StringTable.bhg(-874725807), (RenderFragment)RenderQualityCard);
            builder.CloseComponent();

            builder.AddMarkupContent(40, StringTable.bhg(-874728120));

            builder.OpenComponent<CardContent>(41);
            builder.AddAttribute(42, StringTable.bhg(-874725807), (RenderFragment)RenderResourceCard);
            builder.CloseComponent();

            builder.AddMarkupContent(78, StringTable.bhg(-874728120));

            builder.OpenComponent<CardContent>(79);
            builder.AddAttribute(80, StringTable.bhg(-874725807), (RenderFragment)RenderPracticeCard);
            builder.CloseComponent();

            builder.AddMarkupContent(103, StringTable.bhg(-874748926));

            builder.OpenComponent<CardContent>(104);
            builder.AddAttribute(105, StringTable.bhg(-874725807), (RenderFragment)RenderPerformanceCard);
            builder.CloseComponent();

            // The custom card is shown when the custom category has at least one flag type or the
            // configuration defines custom-category flags, so it can appear with an empty list.
            if (GetFlags(AnalysisFlagCategory.Custom).Any() || IxlalixConfig.HasCustomCategoryFlagsDefined())
            {
                builder.OpenComponent<CardContent>(149);
                builder.AddAttribute(150, StringTable.bhg(-874725807), (RenderFragment)RenderCustomCard);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Uses offsets sequence to sequence+14 for its frames, and the loop reuses the same
        /// numbers on each iteration, as Blazor expects for repeated content. Callers choose the
        /// separator between count and name, the attribute text for the custom-flag marker, and
        /// whether auto-fix markers may appear; only the practice list passes true.
        /// </summary>
        private void RenderFlagList(RenderTreeBuilder builder, int sequence, AnalysisFlagCategory category, string separator, string customFlagTitle, bool showAutoFix)
        {
            builder.OpenElement(sequence, StringTable.bhg(-874726729));
            // The value joins a StringTable string, CollectorId, another StringTable string and
            // the category name, so it differs per collector and category.
            builder.AddAttribute(sequence + 1, StringTable.bhg(-874726822),
                $"{StringTable.bhg(-874714623)}{CollectorId}{StringTable.bhg(-874747967)}{category}");
            builder.AddAttribute(sequence + 2, StringTable.bhg(-874726982), StringTable.bhg(-874748003));
            builder.CloseElement();

            // One row per flag type from GetFlags, holding a level-classed count, the separator
            // and the display name.
            foreach (var flagType in GetFlags(category))
            {
                builder.OpenElement(sequence + 3, StringTable.bhg(-874727064));
                builder.OpenElement(sequence + 4, StringTable.bhg(-874726724));
                builder.AddAttribute(sequence + 5, StringTable.bhg(-874726982), GetLevelClass(flagType));
                builder.AddContent(sequence + 6, flagType.Count);
                builder.CloseElement();
                builder.AddMarkupContent(sequence + 7, separator);
                builder.AddContent(sequence + 8, GetFlagDisplayName(flagType));

                if (flagType.IsCustomFlag)
                {
                    builder.OpenElement(sequence + 9, StringTable.bhg(-874741505));
                    builder.AddAttribute(sequence + 10, StringTable.bhg(-874726982), StringTable.bhg(-874763292));
                    builder.AddAttribute(sequence + 11, StringTable.bhg(-874726782), customFlagTitle);
                    builder.CloseElement();
                }

                // The marker needs the caller's opt-in, the feature check, and at least one flag
                // of this row's Type with no PatchTime whose fix is implemented for the collector
                // version. For example, with two flags of the type, one already patched and one
                // unpatched with an implemented fix, the marker shows. Matching is by Type only,
                // not TypeKey.
                if (showAutoFix && IsAutoFixAvailable()
                    && _flagVm!.Flags!.Where(x => x.Type == flagType.Type && !x.PatchTime.HasValue).Any(IsFixImplemented))
                {
                    builder.OpenElement(sequence + 12, StringTable.bhg(-874741505));
                    builder.AddAttribute(sequence + 13, StringTable.bhg(-874726982), StringTable.bhg(-874763789));
                    builder.AddAttribute(sequence + 14, StringTable.bhg(-874726782), FlagListPaneResources.Label_ApplyRecommendationAvailable);
                    builder.CloseElement();
                }

                builder.CloseElement();
            }
        }

        private void RenderQualityCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfCard>(21);
            builder.AddAttribute(22, StringTable.bhg(-874725807), (RenderFragment)RenderQualityCardBody);
            builder.CloseComponent();
        }

        /// <summary>
        /// Header label, then the quality flag list inside CardContent, with no footer.
        /// </summary>
        private void RenderQualityCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardHeader>(23);
            builder.AddComponentParameter(24, StringTable.bhg(-874739044), PageAnalysis.Label_Quality);
            builder.CloseComponent();
            builder.AddMarkupContent(25, StringTable.bhg(-874729153));
            builder.OpenComponent<CardContent>(26);
            builder.AddAttribute(27, StringTable.bhg(-874725807), (RenderFragment)RenderQualityFlags);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shares its separator and custom-flag title with the resource and custom lists, and shows
        /// no auto-fix markers.
        /// </summary>
        private void RenderQualityFlags(RenderTreeBuilder builder) =>
            RenderFlagList(builder, 28, AnalysisFlagCategory.Quality, StringTable.bhg(-874748022), StringTable.bhg(-874763334), false);

        private void RenderResourceCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfCard>(43);
            builder.AddAttribute(44, StringTable.bhg(-874725807), (RenderFragment)RenderResourceCardBody);
            builder.CloseComponent();
        }

        /// <summary>
        /// Besides performance, the only category card with a footer.
        /// </summary>
        private void RenderResourceCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardHeader>(45);
            builder.AddComponentParameter(46, StringTable.bhg(-874739044), PageAnalysis.Label_Resource);
            builder.CloseComponent();
            builder.AddMarkupContent(47, StringTable.bhg(-874748069));
            builder.OpenComponent<CardContent>(48);
            builder.AddAttribute(49, StringTable.bhg(-874725807), (RenderFragment)RenderResourceFlags);
            builder.CloseComponent();
            builder.AddMarkupContent(66, StringTable.bhg(-874744712));
            builder.OpenComponent<CardFooter>(67);
            builder.AddAttribute(68, StringTable.bhg(-874725807), (RenderFragment)RenderResourceFooter);
            builder.CloseComponent();
        }

        /// <summary>
        /// The collection-scope warning is placed above the flag list inside the same content.
        /// </summary>
        private void RenderResourceFlags(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CollectionScopeWarningMessage>(50);
            builder.AddComponentParameter(51, StringTable.bhg(-874733553), CollectorId);
            builder.AddComponentParameter(52, StringTable.bhg(-874728474), StringTable.bhg(-874748117));
            builder.CloseComponent();
            builder.AddMarkupContent(53, StringTable.bhg(-874723322));
            RenderFlagList(builder, 54, AnalysisFlagCategory.Resource, StringTable.bhg(-874748022), StringTable.bhg(-874763334), false);
        }

        /// <summary>
        /// The footer shows the collector memory chart, then the unused-field savings text, then
        /// the per-user memory chart.
        /// </summary>
        private void RenderResourceFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MemorySummaryChart>(69);
            builder.AddComponentParameter(70, StringTable.bhg(-874733553), CollectorId);
            builder.CloseComponent();
            builder.AddMarkupContent(71, StringTable.bhg(-874729069));

            builder.OpenElement(72, StringTable.bhg(-874726976));
            builder.AddAttribute(73, StringTable.bhg(-874726982), StringTable.bhg(-874721614));
            // With no KPI view, both size and count arguments are null; otherwise the byte size is
            // formatted by Formatter.ToBytesString before it is inserted.
            builder.AddContent(74, (MarkupString)Formatter.FormatString(PageAnalysis.Text_UnusedFieldSavings,
                new object?[] { _kpiViewModel == null ? null : Formatter.ToBytesString(_kpiViewModel.UnusedFieldSize, StringTable.bhg(-874731015)), _kpiViewModel?.UnusedFieldCount }));
            builder.CloseElement();

            builder.AddMarkupContent(75, StringTable.bhg(-874748173));
            builder.OpenComponent<UserMemorySummaryChart>(76);
            builder.AddComponentParameter(77, StringTable.bhg(-874733553), CollectorId);
            builder.CloseComponent();
        }

        private void RenderPracticeCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfCard>(81);
            builder.AddAttribute(82, StringTable.bhg(-874725807), (RenderFragment)RenderPracticeCardBody);
            builder.CloseComponent();
        }

        private void RenderPracticeCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardHeader>(83);
            builder.AddComponentParameter(84, StringTable.bhg(-874739044), PageAnalysis.Label_Practice);
            builder.CloseComponent();
            builder.AddMarkupContent(85, StringTable.bhg(-874720040));
            builder.OpenComponent<CardContent>(86);
            builder.AddAttribute(87, StringTable.bhg(-874725807), (RenderFragment)RenderPracticeFlags);
            builder.CloseComponent();
        }

        /// <summary>
        /// Practice is the only category that passes true for showAutoFix.
        /// </summary>
        private void RenderPracticeFlags(RenderTreeBuilder builder) =>
            RenderFlagList(builder, 88, AnalysisFlagCategory.Practice, StringTable.bhg(-874748238), StringTable.bhg(-874763334), true);

        private void RenderPerformanceCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfCard>(106);
            builder.AddAttribute(107, StringTable.bhg(-874725807), (RenderFragment)RenderPerformanceCardBody);
            builder.CloseComponent();
        }

        private void RenderPerformanceCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardHeader>(108);
            builder.AddComponentParameter(109, StringTable.bhg(-874739044), PageAnalysis.Label_Performance);
            builder.CloseComponent();
            builder.AddMarkupContent(110, StringTable.bhg(-874720040));
            builder.OpenComponent<CardContent>(111);
            builder.AddAttribute(112, StringTable.bhg(-874725807), (RenderFragment)RenderPerformanceFlags);
            builder.CloseComponent();
            builder.AddMarkupContent(125, StringTable.bhg(-874748289));
            builder.OpenComponent<CardFooter>(126);
            builder.AddAttribute(127, StringTable.bhg(-874725807), (RenderFragment)RenderPerformanceFooter);
            builder.CloseComponent();
        }

        /// <summary>
        /// Performance passes its own custom-flag title, unlike the other categories.
        /// </summary>
        private void RenderPerformanceFlags(RenderTreeBuilder builder) =>
            RenderFlagList(builder, 113, AnalysisFlagCategory.Performance, StringTable.bhg(-874748022), StringTable.bhg(-874748362), false);

        /// <summary>
        /// Nothing is rendered when the collector did not collect calculation time, which leaves
        /// the card footer empty.
        /// </summary>
        private void RenderPerformanceFooter(RenderTreeBuilder builder)
        {
            if (!_collectorViewModel!.CollectCalcTime)
            {
                return;
            }

            builder.OpenComponent<CalcTimeChart>(128);
            builder.AddComponentParameter(129, StringTable.bhg(-874733553), CollectorId);
            builder.CloseComponent();
            builder.AddMarkupContent(130, StringTable.bhg(-874727537));

            builder.OpenElement(131, StringTable.bhg(-874726976));
            builder.AddAttribute(132, StringTable.bhg(-874726982), StringTable.bhg(-874748395));

            builder.OpenElement(133, StringTable.bhg(-874726724));
            builder.OpenElement(134, StringTable.bhg(-874730179));
            builder.AddContent(135, PageAnalysis.Label_CalculatedSheets);
            builder.AddContent(136, StringTable.bhg(-874730479));
            builder.CloseElement();
            builder.AddContent(137, StringTable.bhg(-874731138));
            // The sheet list is shown only for a published app with a non-null
            // CollectCalcTimeSheetsString; otherwise the same fallback StringTable string is used.
            builder.AddContent(138, (AppInfo?.Published ?? false)
                ? _collectorViewModel?.CollectCalcTimeSheetsString ?? StringTable.bhg(-874726867)
                : StringTable.bhg(-874726867));
            builder.CloseElement();

            builder.AddMarkupContent(139, StringTable.bhg(-874734879));

            builder.OpenElement(140, StringTable.bhg(-874726724));
            builder.AddAttribute(141, StringTable.bhg(-874726982), StringTable.bhg(-874735852));
            builder.OpenElement(142, StringTable.bhg(-874730179));
            builder.AddContent(143, PageAnalysis.Label_TotalCalculationTime);
            builder.AddContent(144, StringTable.bhg(-874730479));
            builder.CloseElement();
            builder.AddContent(145, StringTable.bhg(-874731138));
            // TotalCalcTime is divided by 1000 to get seconds, so 750 becomes 0.75 and 2500
            // becomes 2.5. Values under 1000 use the first format and others the second. With no
            // KPI view the comparison with null is false, so the second format gets a null
            // argument, which string.Format renders as empty.
            var totalSeconds = _kpiViewModel?.TotalCalcTime / 1000d;
            builder.AddContent(146, _kpiViewModel?.TotalCalcTime < 1000L
                ? string.Format(StringTable.bhg(-874749455), totalSeconds)
                : string.Format(StringTable.bhg(-874732678), totalSeconds));
            builder.AddContent(147, StringTable.bhg(-874731138));
            builder.AddContent(148, PageAnalysis.Label_Seconds);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Built only when the condition in RenderCategoryCards holds.
        /// </summary>
        private void RenderCustomCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfCard>(151);
            builder.AddAttribute(152, StringTable.bhg(-874725807), (RenderFragment)RenderCustomCardBody);
            builder.CloseComponent();
        }

        private void RenderCustomCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardHeader>(153);
            builder.AddComponentParameter(154, StringTable.bhg(-874739044), PageAnalysis.Label_Custom);
            builder.CloseComponent();
            builder.AddMarkupContent(155, StringTable.bhg(-874720040));
            builder.OpenComponent<CardContent>(156);
            builder.AddAttribute(157, StringTable.bhg(-874725807), (RenderFragment)RenderCustomFlags);
            builder.CloseComponent();
        }

        /// <summary>
        /// The custom list uses its own separator and no auto-fix markers.
        /// </summary>
        private void RenderCustomFlags(RenderTreeBuilder builder) =>
            RenderFlagList(builder, 158, AnalysisFlagCategory.Custom, StringTable.bhg(-874749466), StringTable.bhg(-874763334), false);
    }
}
