/*
 * Admin grid of collectors. Initialization and reload refresh the shared view, then rebuild the
 * filter dropdown options from distinct values in Meta, so the lists follow the current data. Row
 * selection changes recount the selected rows and the selected rows that have a loaded model. The
 * bulk delete and evict actions run per selected row and drop each processed id from the analysis
 * cache, then refresh the view and grid and show a toast. Helpers build a per-level flag summary
 * string and a readable description of the active grid filters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Model.Extended;
using static Ixlalix.Shared.Model.Meta.Collector;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.DropdownItems;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Text;

namespace Ixlalix.UI.Components
{
	public partial class AdminCollectorList : SfGridCommon<CollectorViewModel> {
		private string Message = "";
		private readonly List<string> Toolbar = new() { "Search" };
		[Inject]
		private IAdminService adminService { get; set; } = default!;
		private bool LoadDataGrid = false;
		private SfToast ToastSuccess = default!;
		private SfToast ToastFail = default!;
		/// <summary>
		/// Both counts are recomputed from the grid's selected records by SelectionRequest on every
		/// select or deselect.
		/// </summary>
		private int SelectedRows = 0;
		private int SelectedLoadedRows = 0;
		private List<DropdownItem> ModelLoaded = default!;
		private SfDropDownList<string, DropdownItem> DropdownModelLoaded = default!;
		private List<DropdownItem> Status = default!;
		private SfDropDownList<string, DropdownItem> DropdownStatus = default!;
		private List<DropdownItem> CalcTime = default!;
		private SfDropDownList<string, DropdownItem> DropdownCalcTime = default!;
		private List<DropdownItem> IsImported = default!;
		private SfDropDownList<string, DropdownItem> DropdownIsImported = default!;
		/// <summary>
		/// Id shown by the details dialog; set before the dialog opens and reset to null when it
		/// closes.
		/// </summary>
		private string? modalCollectorId;
		private SfDialog DetailsDialog = default!;

		protected override async Task OnInitializedAsync() {
			// CollectorId is assigned before UpdateView, and the dropdowns are built only after
			// it, because they read Meta.
			CollectorId = "States";
			await UpdateView(true);
			InitDropdwonLists();
			DataGrid?.Refresh();
			IsInitialized = true;
		}

		public void DataBound() {
			LoadDataGrid = true;
		}

		private async Task ReloadViewAsync() {
			await UpdateView(true);
			InitDropdwonLists();
			DataGrid?.Refresh();
		}

		private void InitDropdwonLists() {
			// Boolean and numeric values are turned into strings so every list shares one
			// string-valued option type, with duplicates removed.
			ModelLoaded = DropdownListFactory.GetDropdownList("ModelIsLoaded", Meta.Select(item => item.ModelIsLoaded.ToString()).Distinct());
			Status = DropdownListFactory.GetDropdownList("Status", Meta.Select(item => item.Status).Distinct());
			CalcTime = DropdownListFactory.GetDropdownList("CollectCalcTime", Meta.Select(item => item.CollectCalcTime.ToString()).Distinct());
			IsImported = DropdownListFactory.GetDropdownList("IsImported", Meta.Select(item => item.IsImported.ToString()).Distinct());
		}

		protected override async Task ClearDropdownsAsync() {
			// Dropdown references start as null, so only those already set are cleared.
			if (DropdownModelLoaded != null) await DropdownModelLoaded.ClearAsync();
			if (DropdownStatus != null) await DropdownStatus.ClearAsync();
			if (DropdownCalcTime != null) await DropdownCalcTime.ClearAsync();
			if (DropdownIsImported != null) await DropdownIsImported.ClearAsync();
		}

		private void RowInfoDetails(string id) {
			modalCollectorId = id;
			DetailsDialog.ShowAsync();
		}

		private void CloseDetailsDialog() {
			modalCollectorId = null;
		}

		private async void GridOnSelected(RowSelectEventArgs<CollectorViewModel> args) {
			SelectionRequest();
		}

		private async void GridOnDeselected(RowDeselectEventArgs<CollectorViewModel> args) {
			SelectionRequest();
		}

		private async Task DeleteCollectorAsync(string collectorId) {
			await adminService.DeleteCollector(collectorId);
			AnalysisServiceInjected.RemoveFromCache(collectorId);
		}

		private async Task EvictCollectorAsync(string collectorId) {
			await adminService.EvictCollector(collectorId);
			AnalysisServiceInjected.RemoveFromCache(collectorId);
		}

		private void DeleteSelectedCollectors() {
			HandleSelection("ActionDeleteCollector");
		}

		private void EvictSelectedCollectors() {
			// This command string is the one HandleSelection treats as evict, not delete.
			HandleSelection("ActionDeleteSelected");
		}

		private async void HandleSelection(string command) {
			List<CollectorViewModel> list = await DataGrid.GetSelectedRecordsAsync();
			int affectedRows = 0;
			// For evict, only rows whose model is loaded are processed and counted. With 3 rows
			// selected and 2 of them loaded, 2 are evicted and the message reports 2. For delete,
			// every selected row is deleted.
			foreach (CollectorViewModel? collector in list) {
				if ((command == "ActionDeleteSelected") && (collector.ModelIsLoaded)) {
					await EvictCollectorAsync(collector.Id);
					affectedRows++;
					continue;
				}
				if (command == "ActionDeleteCollector") {
					await DeleteCollectorAsync(collector.Id);
					affectedRows++;
				}
			}
			// The count and the resource texts are joined with a non-breaking space; the last word
			// depends on the command.
			Message = $"{affectedRows} {LogResources.CollectorNotificationProcessed}&nbsp;{((command == "ActionDeleteSelected")? LogResources.CollectorNotificationEvicted: LogResources.CollectorNotificationDeleted)}.";
			StateHasChanged();
			await UpdateView(true);
			await DataGrid.Refresh();
			await ToastSuccess.ShowAsync();
		}

		private async void SelectionRequest() {
			List<CollectorViewModel> list = await DataGrid.GetSelectedRecordsAsync();
			SelectedRows = list.Count;
			list = await DataGrid.GetSelectedRecordsAsync();
			SelectedLoadedRows = list.Count(x => x.ModelIsLoaded == true);
			StateHasChanged();
		}

		private string GetBadgesForFlagLevelSummary(CollectorViewModel collector) {
			if (collector.FlagTypeCounts == null || collector.FlagTypeCounts.Count == 0) {
				return string.Empty;
			}

			// Counts are summed per flag level. For example, two flag types that map to Warning
			// with counts 2 and 3 give Warning 5. The query is deferred, so it runs again on each
			// lookup below.
			var levels = collector.FlagTypeCounts
				.GroupBy(x => AnalysisServiceInjected.GetFlagLevel(x.Type))
				.Select(g => new { Level = g.Key, Count = g.Sum(f => f.Count) });

			string BuildLevelSummary(AnalysisFlagLevel level) {
				// A level with no flags yields 0 instead of being left out.
				int count = levels.Where(x => x.Level == level).FirstOrDefault()?.Count ?? 0;
				string cssClass = level switch {
					AnalysisFlagLevel.Error => "",
					AnalysisFlagLevel.Warning => "",
					AnalysisFlagLevel.Info => "",
					_ => string.Empty
				};
				return $"{cssClass}{count}{level}{count}";
			}

			// Levels are always added in the order Error, Warning, Info.
			string result = string.Empty;
			result += BuildLevelSummary(AnalysisFlagLevel.Error);
			result += BuildLevelSummary(AnalysisFlagLevel.Warning);
			result += BuildLevelSummary(AnalysisFlagLevel.Info);
			return result;
		}

		public string GetFilterDisplay() {
			List<GridFilterColumn>? columnsFiltered = DataGrid?.FilterSettings?.Columns;
			StringBuilder stringBuilder = new();

			// Each filter is rendered as the bracketed resource text for its field, then its
			// operator and value. Later filters are prefixed with " and ", so two filters read
			// "[A] op x and [B] op y". With no filters the result is empty.
			if (columnsFiltered != null && columnsFiltered.Count > 0) {
				string andOperator = string.Empty;

				foreach (GridFilterColumn? column in columnsFiltered) {
					_ = stringBuilder.Append($"{andOperator}[{CollectorViewResources.ResourceManager.GetString(column.Field!)}] {column.Operator} {column.Value}");
					andOperator = " and ";
				}
			}

			return stringBuilder.ToString();
		}
	}
}
