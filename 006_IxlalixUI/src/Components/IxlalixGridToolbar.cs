/*
 * Renders a toolbar for a grid wrapped by SfGridCommon: an Export drop-down, a View drop-down and
 * a search box, built through a chain of RenderFragment methods that each fill one level of the
 * Syncfusion component tree. Menu picks arrive in OnExportClicked or OnViewClicked, which branch
 * on the item Id strings set where the menu items are rendered, so the two sets of strings must
 * stay in step. Search text lives in M, written by the text box's change callback and read by
 * OnSearch. Export builds its file name from the row type and, when a collector id is cascaded in,
 * from an app title fetched through the analysis service.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Resources;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;

namespace Ixlalix.UI.Components;

public class IxlalixGridToolbar<TItem> : ComponentBase
{
	/// <summary>
	/// Used only by export, and only when CollectorId is set, to fetch the app info that prefixes
	/// the file name.
	/// </summary>
	[Inject]
	private Service.IAnalysisService AnalyzerSvc { get; set; } = default!;

	/// <summary>
	/// Supplied by an ancestor; when null the export file name gets no app-title prefix and the
	/// service is not called.
	/// </summary>
	[CascadingParameter]
	public string? CollectorId { get; set; } = default!;

	/// <summary>
	/// Nearly every handler and render method dereferences this, so the toolbar needs it set before
	/// it renders or handles a click.
	/// </summary>
	[Parameter]
	public SfGridCommon<TItem> GridCommon { get; set; } = default!;

	/// <summary>The name the grids pass GridCommon under.</summary>
	[Parameter]
	public SfGridCommon<TItem> Grid { get => GridCommon; set => GridCommon = value; }

	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	/// <summary>
	/// Handles both export menu items. The file name is "{envLabel}{kpiLabel}"; for example, an app
	/// titled "Sales App" gives envLabel "Sales_App_", so the Excel file becomes "Sales_App_"
	/// followed by the type label and ".xlsx".
	/// </summary>
	private async Task OnExportClicked(MenuEventArgs args)
	{
		var kpiLabel = ViewUtil.LabelForType(typeof(TItem));
		var envLabel = string.Empty;

		if (this.CollectorId is not null)
		{
			// Only the first view model returned is used, for its Title.
			var apps = await this.AnalyzerSvc.GetViewAsync<Ixlalix.Shared.ViewModels.AppInfoViewModel>(this.CollectorId);

			var appInfo = apps.FirstOrDefault();
			envLabel = $"{appInfo!.Title.Replace(' ', '_')}_";
		}

		// The same column list, with templates cleared below, is passed as Columns to whichever
		// export runs.
		var cols = await this.GridCommon?.DataGrid?.GetColumnsAsync()!;

		foreach (var item in cols)
		{
			// change the column template to null
			item.Template = null;
		}

		// Group settings are read before exporting and assigned back afterwards, whichever branch
		// ran.
		var groupSettings = this.GridCommon?.DataGrid?.GroupSettings;

		// These Ids must match the values given to the menu items in RenderExportMenuItems; any
		// other Id skips both exports.
		if (args.Item.Id == "ExportToExcel")
		{
			// Exporting to excel
			if (this.GridCommon?.DataGrid is not null)
				await this.GridCommon.DataGrid.ExportToExcelAsync(new ExcelExportProperties
				{
					FileName = $"{envLabel}{kpiLabel}.xlsx",
					Columns = cols,
					IncludeTemplateColumn = true
				});
		}
		else if (args.Item.Id == "ExportToCSV")
		{
			// Exporting to csv
			if (this.GridCommon?.DataGrid is not null)
				await this.GridCommon.DataGrid.ExportToCsvAsync(new ExcelExportProperties
				{
					FileName = $"{envLabel}_{kpiLabel}.csv",
					Columns = cols
				});
		}

		// restore the group settings
		if (this.GridCommon?.DataGrid?.GroupSettings is not null && groupSettings is not null)
			this.GridCommon.DataGrid.GroupSettings = groupSettings;
	}

	private async Task OnViewClicked(MenuEventArgs args)
	{
		// Ids match those set in RenderViewMenuItems; an unmatched Id does nothing.
		if (args.Item.Id == "ChooseColumns")
		{
			await CreateChooserMenu();
		}
		else if (args.Item.Id == "ResetColumns")
		{
			// Changing Customized column chooser view to default chooser
			await ResetGridColumns();
		}
	}

	private async Task CreateChooserMenu()
	{
		// Opens the grid's built-in column chooser at position 0,0.
		await this.GridCommon.DataGrid.OpenColumnChooserAsync(0,0);
	}

	private async Task ResetGridColumns()
	{
		// Delegates to the wrapper; on the next render the View button icon and the reset item's
		// flag follow HasCustomColumns again.
		await this.GridCommon.ResetColumns();
	}

	/// <summary>
	/// Searches with the text SetSearchText last stored; the event arguments are not read. For
	/// example, "  abc " is trimmed to "abc", and a null M becomes an empty string.
	/// </summary>
	private async Task OnSearch(ChangedEventArgs obj)
	{
		M = M?.Trim() ?? string.Empty;
		await this.GridCommon?.DataGrid.SearchAsync(M)!;
	}

	private void SetSearchText(string value)
	{
		M = value;
	}

	/// <summary>
	/// Sequence numbers are fixed literals, unique across this method and its helper fragments, so
	/// the renderer can match frames between renders; keep each one constant when editing.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// An outer element wraps the SfToolbar, whose content is supplied by RenderToolbarContent.
		builder.OpenElement(0, StringTable.bhg(-874726976));
		builder.OpenComponent<SfToolbar>(1);
		builder.AddAttribute(2, StringTable.bhg(-874725807), new RenderFragment(RenderToolbarContent));
		builder.CloseComponent();
		builder.CloseElement();
		// Static markup follows the toolbar element.
		builder.AddMarkupContent(60, StringTable.bhg(-874729485));
		builder.AddMarkupContent(61, StringTable.bhg(-874768751));
	}

	private void RenderToolbarContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<ToolbarItems>(3);
		builder.AddAttribute(4, StringTable.bhg(-874725807), new RenderFragment(RenderToolbarItems));
		builder.CloseComponent();
	}

	/// <summary>
	/// Three items in order: the Export button, the View button, then a spacer-typed item carrying
	/// the search box, with static markup between them.
	/// </summary>
	private void RenderToolbarItems(RenderTreeBuilder builder)
	{
		builder.OpenComponent<ToolbarItem>(5);
		builder.AddComponentParameter(6, StringTable.bhg(-874726888), ItemType.Button);
		builder.AddAttribute(7, StringTable.bhg(-874727453), new RenderFragment(RenderExportButton));
		builder.CloseComponent();
		builder.AddMarkupContent(25, StringTable.bhg(-874728120));
		builder.OpenComponent<ToolbarItem>(26);
		builder.AddComponentParameter(27, StringTable.bhg(-874726888), ItemType.Button);
		builder.AddAttribute(28, StringTable.bhg(-874727453), new RenderFragment(RenderViewButton));
		builder.CloseComponent();
		builder.AddMarkupContent(47, StringTable.bhg(-874728120));
		builder.OpenComponent<ToolbarItem>(48);
		builder.AddComponentParameter(49, StringTable.bhg(-874726888), ItemType.Spacer);
		builder.AddComponentParameter(50, StringTable.bhg(-874728474), StringTable.bhg(-874760391));
		builder.AddAttribute(51, StringTable.bhg(-874727453), new RenderFragment(RenderSearchBox));
		builder.CloseComponent();
	}

	private void RenderExportButton(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SfDropDownButton>(8);
		builder.AddComponentParameter(9, StringTable.bhg(-874727719), MenuResources.Menu_Export);
		builder.AddComponentParameter(10, StringTable.bhg(-874728474), StringTable.bhg(-874769980));
		builder.AddComponentParameter(11, StringTable.bhg(-874736619), StringTable.bhg(-874770026));
		builder.AddAttribute(12, StringTable.bhg(-874725807), new RenderFragment(RenderExportMenu));
		builder.CloseComponent();
	}

	private void RenderExportMenu(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DropDownButtonEvents>(13);
		// Routes every menu selection of this button to OnExportClicked.
		builder.AddComponentParameter(14, StringTable.bhg(-874735161), EventCallback.Factory.Create<MenuEventArgs>(this, OnExportClicked));
		builder.CloseComponent();
		builder.AddMarkupContent(15, StringTable.bhg(-874729069));
		builder.OpenComponent<DropDownMenuItems>(16);
		builder.AddAttribute(17, StringTable.bhg(-874725807), new RenderFragment(RenderExportMenuItems));
		builder.CloseComponent();
	}

	private void RenderExportMenuItems(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DropDownMenuItem>(18);
		builder.AddComponentParameter(19, StringTable.bhg(-874727580), MenuResources.Menu_ExportToExcel);
		builder.AddComponentParameter(20, StringTable.bhg(-874728855), "ExportToExcel");
		builder.CloseComponent();
		builder.AddMarkupContent(21, StringTable.bhg(-874727537));
		builder.OpenComponent<DropDownMenuItem>(22);
		builder.AddComponentParameter(23, StringTable.bhg(-874727580), MenuResources.Menu_ExportToCSV);
		builder.AddComponentParameter(24, StringTable.bhg(-874728855), "ExportToCSV");
		builder.CloseComponent();
	}

	private void RenderViewButton(RenderTreeBuilder builder)
	{
		// Picks one of two icon classes depending on whether the grid has custom columns, then
		// appends a shared class, so the icon changes once columns are customised.
		var iconCss = (GridCommon?.HasCustomColumns() ?? false ? StringTable.bhg(-874770058) : StringTable.bhg(-874770052)) + StringTable.bhg(-874770072);

		builder.OpenComponent<SfDropDownButton>(29);
		builder.AddComponentParameter(30, StringTable.bhg(-874727719), MenuResources.Menu_View);
		builder.AddComponentParameter(31, StringTable.bhg(-874728474), StringTable.bhg(-874769980));
		builder.AddComponentParameter(32, StringTable.bhg(-874736619), iconCss);
		builder.AddAttribute(33, StringTable.bhg(-874725807), new RenderFragment(RenderViewMenu));
		builder.CloseComponent();
	}

	private void RenderViewMenu(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DropDownButtonEvents>(34);
		// Routes every selection of the View menu to OnViewClicked.
		builder.AddComponentParameter(35, StringTable.bhg(-874735161), EventCallback.Factory.Create<MenuEventArgs>(this, OnViewClicked));
		builder.CloseComponent();
		builder.AddMarkupContent(36, StringTable.bhg(-874729069));
		builder.OpenComponent<DropDownMenuItems>(37);
		builder.AddAttribute(38, StringTable.bhg(-874725807), new RenderFragment(RenderViewMenuItems));
		builder.CloseComponent();
	}

	private void RenderViewMenuItems(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DropDownMenuItem>(39);
		builder.AddComponentParameter(40, StringTable.bhg(-874727580), MenuResources.Menu_View_ChooseColumns);
		builder.AddComponentParameter(41, StringTable.bhg(-874728855), "ChooseColumns");
		builder.CloseComponent();
		builder.AddMarkupContent(42, StringTable.bhg(-874727537));
		builder.OpenComponent<DropDownMenuItem>(43);
		builder.AddComponentParameter(44, StringTable.bhg(-874727580), MenuResources.Menu_View_ResetColumns);
		builder.AddComponentParameter(45, StringTable.bhg(-874728855), "ResetColumns");
		// Passes true when the grid has no custom columns.
		builder.AddComponentParameter(46, StringTable.bhg(-874735635), !GridCommon.HasCustomColumns());
		builder.CloseComponent();
	}

	private void RenderSearchBox(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SfTextBox>(52);
		builder.AddComponentParameter(53, StringTable.bhg(-874726888), InputType.Text);
		builder.AddComponentParameter(54, StringTable.bhg(-874726845), MenuResources.Menu_Search);
		// Change events trigger OnSearch.
		builder.AddComponentParameter(55, StringTable.bhg(-874727523), EventCallback.Factory.Create<ChangedEventArgs>(this, OnSearch));
		builder.AddComponentParameter(56, StringTable.bhg(-874741691), true);
		// Value, change callback and value expression together bind the box two-way to M: the box
		// shows M, and SetSearchText stores each new value.
		builder.AddComponentParameter(57, StringTable.bhg(-874726893), M);
		builder.AddComponentParameter(58, StringTable.bhg(-874730234), EventCallback.Factory.Create<string>(this, SetSearchText));
		builder.AddComponentParameter(59, StringTable.bhg(-874730255), (Expression<Func<string>>)(() => M!));
		builder.CloseComponent();
	}

	/// <summary>
	/// Current search text; null until the first change, then whatever the text box last sent.
	/// </summary>
	private string? M;
}
