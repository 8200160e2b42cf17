/*
 * Shows the aggregate computed for one application group, whose id and optional view name come
 * from the route. OnParametersSetAsync maps the view segment to an enum value. It asks the
 * aggregate service for the group's summary only when the id differs from the one last loaded, so
 * switching views through the URL keeps the current result. The render has three states: loading;
 * not found, with a navigation button; and the summary itself. The summary state shows a re-run
 * button, a second navigation button, the computed time, optional warnings, and a three-entry
 * picker whose value chooses the child view that fills the body. Picker clicks change the view in
 * memory only, while the re-run button calls the service again and replaces the summary.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.UI.Components;
using Ixlalix.UI.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Buttons;

namespace Ixlalix.UI.Pages.Analyze
{
    /// <summary>
    /// Two routes map to this page. The shorter one leaves View null, which ParseView turns into
    /// the summary view.
    /// </summary>
    [Layout(typeof(AnalysisLayout))]
    [Authorize(Policy = "user-policy")]
    [Route("/aggregate/{GroupId}")]
    [Route("/aggregate/{GroupId}/{View}")]
    public class PageAggregate : ComponentBase
    {
        /// <summary>
        /// This is null both before the first load completes, which _isLoaded guards, and when the
        /// service returns nothing for the group.
        /// </summary>
        private AggregateSummaryViewModel _aggregateSummary;
        private AggregateView _currentView;
        /// <summary>
        /// This is false while a new group id is being fetched, and the render shows the loading
        /// component during that time.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// This is true while RunGroupAsync is awaiting. It is passed to the run button and also
        /// chooses the button's label.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Holds the group id of the summary currently held. OnParametersSetAsync compares against
        /// it so that a view-only change does not fetch again.
        /// </summary>
        private string _lastGroupId;

        [Parameter]
        public string GroupId { get; set; }

        [Parameter]
        public string View { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IAggregateService AggregateService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, StringTable.bhg(-874726976));
            builder.AddAttribute(1, StringTable.bhg(-874726982), StringTable.bhg(-874670579));

            // The loading check comes before the null-summary check so a pending load is not shown
            // as a missing group.
            if (!_isLoaded)
            {
                builder.OpenComponent<LoadingMessage>(2);
                builder.CloseComponent();
            }
            else if (_aggregateSummary == null)
            {
                builder.OpenElement(3, StringTable.bhg(-874726976));
                builder.AddAttribute(4, StringTable.bhg(-874726982), StringTable.bhg(-874671626));
                builder.AddContent(5, StringTable.bhg(-874671649));
                builder.AddContent(6, GroupId);
                builder.AddContent(7, StringTable.bhg(-874671671));
                builder.CloseElement();
                builder.AddMarkupContent(8, StringTable.bhg(-874728531));

                builder.OpenComponent<SfButton>(9);
                builder.AddComponentParameter(10, StringTable.bhg(-874728474), StringTable.bhg(-874664246));
                // Both navigation buttons on this page go to the same string-table target.
                builder.AddComponentParameter(11, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo(StringTable.bhg(-874671203))));
                builder.AddAttribute(12, StringTable.bhg(-874725807), (RenderFragment)(content =>
                {
                    content.AddContent(13, StringTable.bhg(-874670485));
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(14, StringTable.bhg(-874726976));
                builder.AddAttribute(15, StringTable.bhg(-874726982), StringTable.bhg(-874671696));

                builder.OpenElement(16, StringTable.bhg(-874726976));
                builder.AddAttribute(17, StringTable.bhg(-874726982), StringTable.bhg(-874671738));
                builder.OpenElement(18, StringTable.bhg(-874733183));
                builder.AddAttribute(19, StringTable.bhg(-874726982), StringTable.bhg(-874671773));
                builder.AddContent(20, _aggregateSummary.AppGroupName);
                builder.CloseElement();
                builder.AddMarkupContent(21, StringTable.bhg(-874728412));

                builder.OpenComponent<SfButton>(22);
                builder.AddComponentParameter(23, StringTable.bhg(-874728474), StringTable.bhg(-874671789));
                builder.AddComponentParameter(24, StringTable.bhg(-874736619), StringTable.bhg(-874671824));
                builder.AddComponentParameter(25, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, RunGroupAsync));
                // The button is rebuilt with the current flag on each render, so the flag's value
                // during the awaited service call is what the button shows.
                builder.AddComponentParameter(26, StringTable.bhg(-874735635), _isRunning);
                builder.AddAttribute(27, StringTable.bhg(-874725807), (RenderFragment)(content =>
                {
                    content.AddContent(28, _isRunning ? StringTable.bhg(-874671239) : StringTable.bhg(-874671219));
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(29, StringTable.bhg(-874728412));

                builder.OpenComponent<SfButton>(30);
                builder.AddComponentParameter(31, StringTable.bhg(-874728474), StringTable.bhg(-874671845));
                builder.AddComponentParameter(32, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo(StringTable.bhg(-874671203))));
                builder.AddAttribute(33, StringTable.bhg(-874725807), (RenderFragment)(content =>
                {
                    content.AddMarkupContent(34, StringTable.bhg(-874670516));
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(35, StringTable.bhg(-874728412));

                builder.OpenElement(36, StringTable.bhg(-874726724));
                builder.AddAttribute(37, StringTable.bhg(-874726982), StringTable.bhg(-874671881));
                builder.AddMarkupContent(38, StringTable.bhg(-874671914));
                // The format string comes from the string table, and DateTime.ToString(string)
                // applies the current culture.
                builder.AddContent(39, _aggregateSummary.ComputedDateTime.ToString(StringTable.bhg(-874738428)));
                builder.CloseElement();
                builder.CloseElement();

                // The warnings block renders only when the list is non-null and holds at least one
                // entry.
                if (_aggregateSummary.Warnings != null && _aggregateSummary.Warnings.Count > 0)
                {
                    builder.OpenElement(40, StringTable.bhg(-874726976));
                    builder.AddAttribute(41, StringTable.bhg(-874726982), StringTable.bhg(-874671956));
                    builder.AddMarkupContent(42, StringTable.bhg(-874671992));
                    builder.OpenElement(43, StringTable.bhg(-874715958));
                    builder.AddAttribute(44, StringTable.bhg(-874726982), StringTable.bhg(-874756965));
                    foreach (AggregateWarningViewModel warning in _aggregateSummary.Warnings)
                    {
                        builder.OpenElement(45, StringTable.bhg(-874741291));
                        builder.AddContent(46, warning.Message);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(47, StringTable.bhg(-874726976));
                builder.AddAttribute(48, StringTable.bhg(-874726982), StringTable.bhg(-874672042));
                builder.AddAttribute(49, StringTable.bhg(-874710995), StringTable.bhg(-874672058));

                builder.OpenElement(50, StringTable.bhg(-874732845));
                builder.AddAttribute(51, StringTable.bhg(-874729008), StringTable.bhg(-874732845));
                // Each picker entry's class is a shared prefix plus GetNavLinkClass, so only the
                // entry equal to _currentView gets the active modifier.
                builder.AddAttribute(52, StringTable.bhg(-874726982), StringTable.bhg(-874672070) + GetNavLinkClass(AggregateView.Summary));
                builder.AddAttribute(53, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => SetView(AggregateView.Summary)));
                builder.AddContent(54, StringTable.bhg(-874672092));
                builder.CloseElement();
                builder.AddMarkupContent(55, StringTable.bhg(-874728412));

                builder.OpenElement(56, StringTable.bhg(-874732845));
                builder.AddAttribute(57, StringTable.bhg(-874729008), StringTable.bhg(-874732845));
                builder.AddAttribute(58, StringTable.bhg(-874726982), StringTable.bhg(-874672070) + GetNavLinkClass(AggregateView.Fields));
                builder.AddAttribute(59, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => SetView(AggregateView.Fields)));
                builder.AddContent(60, StringTable.bhg(-874672102));
                builder.CloseElement();
                builder.AddMarkupContent(61, StringTable.bhg(-874728412));

                builder.OpenElement(62, StringTable.bhg(-874732845));
                builder.AddAttribute(63, StringTable.bhg(-874729008), StringTable.bhg(-874732845));
                builder.AddAttribute(64, StringTable.bhg(-874726982), StringTable.bhg(-874672070) + GetNavLinkClass(AggregateView.Tables));
                builder.AddAttribute(65, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => SetView(AggregateView.Tables)));
                builder.AddContent(66, StringTable.bhg(-874719710));
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(67, StringTable.bhg(-874726976));
                builder.AddAttribute(68, StringTable.bhg(-874726982), StringTable.bhg(-874672113));
                // The fields and tables children receive only the group id and fetch their own
                // data. The summary child reuses the summary already loaded here.
                switch (_currentView)
                {
                    case AggregateView.Fields:
                        builder.OpenComponent<AggregateFieldsView>(69);
                        builder.AddComponentParameter(70, StringTable.bhg(-874671119), GroupId);
                        builder.CloseComponent();
                        break;
                    case AggregateView.Tables:
                        builder.OpenComponent<AggregateTablesView>(71);
                        builder.AddComponentParameter(72, StringTable.bhg(-874671119), GroupId);
                        builder.CloseComponent();
                        break;
                    // The default branch covers Summary, the only enum member not matched above.
                    default:
                        builder.OpenComponent<AggregateSummaryView>(73);
                        builder.AddComponentParameter(74, StringTable.bhg(-874672092), _aggregateSummary);
                        builder.CloseComponent();
                        break;
                }
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// This runs on first load and on every parameter change, including moves between this
        /// page's two routes.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // The view is derived again from the route on every parameter set. A picker choice
            // made through SetView therefore lasts only until parameters are set again.
            _currentView = ParseView(View);

            // For example, going from /aggregate/7 to /aggregate/7/fields keeps the summary and
            // only switches the view. Going to /aggregate/8 shows the loading state and fetches
            // again. On the first call _lastGroupId is null, so the summary always loads.
            if (GroupId != _lastGroupId)
            {
                _isLoaded = false;
                // If this call throws, _isLoaded stays false and _lastGroupId keeps its old value,
                // so the next parameter set tries again.
                _aggregateSummary = await AggregateService.RunAppGroup(GroupId);
                _lastGroupId = GroupId;
                _isLoaded = true;
            }
        }

        /// <summary>
        /// The click callback renders once when this method first yields, so the running state
        /// shows during the await. It renders again after completion with the new summary and the
        /// flag cleared.
        /// </summary>
        private async Task RunGroupAsync()
        {
            _isRunning = true;
            // The same GroupId is fetched again, so _lastGroupId needs no update.
            _aggregateSummary = await AggregateService.RunAppGroup(GroupId);
            _isRunning = false;
        }

        /// <summary>
        /// Only the field changes, and the event callback's re-render applies it. The URL keeps its
        /// previous view segment.
        /// </summary>
        private void SetView(AggregateView view)
        {
            _currentView = view;
        }

        /// <summary>
        /// Both class strings share the base class, and the active one adds a modifier, so the
        /// style only needs to target that modifier.
        /// </summary>
        private string GetNavLinkClass(AggregateView view)
        {
            return _currentView == view
                ? "source-aggregate-picker__driver source-aggregate-picker__driver--active"
                : "source-aggregate-picker__driver";
        }

        /// <summary>
        /// Matching ignores case. Null, empty or any other text, for example "charts" or "summary",
        /// gives Summary.
        /// </summary>
        private static AggregateView ParseView(string view)
        {
            return (view ?? string.Empty).ToLowerInvariant() switch
            {
                "fields" => AggregateView.Fields,
                "tables" => AggregateView.Tables,
                _ => AggregateView.Summary
            };
        }

        /// <summary>
        /// Summary is the first member and so the default value, which is what _currentView holds
        /// before the first parameter set.
        /// </summary>
        private enum AggregateView
        {
            Summary,
            Fields,
            Tables
        }
    }
}
