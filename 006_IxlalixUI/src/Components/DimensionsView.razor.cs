/*
 * Renders a grid of dimension view models with a filter bar above it and an item-detail dialog
 * below it, building the render tree in C#. InitDropdownsAsync loads the source for the flag
 * dropdown into dropDownLst, and BuildColumns later passes that list to the flag column.
 * BuildRenderTree shows only a loading message until IsInitialized is true and Meta is non-null.
 * It then nests grid settings, events, toolbar, paging and columns through BuildGridContent and
 * BuildColumns. The label links, filter templates and dropdowns all call back into handlers on
 * this same component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Components.DropdownItems;
using Ixlalix.UI.Resources.Pages;
using Ixlalix.UI.Resources.Pages.Analyze;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

public partial class DimensionsView : SfGridCommon<DimensionViewModel>
{
	#region State

	/// <summary>
	/// Holds the items for the FlagInterpretation column. It stays null until InitDropdownsAsync
	/// assigns it, so columns rendered before that pass a null DataSource to the flag column.
	/// </summary>
	List<DropdownItem>? dropDownLst = null;

	#endregion

	#region Constructor

	/// <summary>
	/// Constructor
	/// </summary>
	public DimensionsView()
	{
	}

	/// <summary>
	/// Initialize the dropdown lists
	/// </summary>
	protected override async Task InitDropdownsAsync()
	{
		// Awaits the source before building the list. The field name here must match the
		// "FlagInterpretation" field set on the GridFlagColumn in BuildColumns.
		var GridDataSource = await GetDropdownSource();
		dropDownLst = DropdownListFactory.GetFlagDropdownList("FlagInterpretation", GridDataSource);
	}

	#endregion

	#region Rendering

	/// <summary>
	/// Sequence numbers are fixed literals so Blazor's diff can match frames between renders. Both
	/// branches return from the same method, so the loading frame (0) and the main frames (1
	/// onward) never collide.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Both conditions must hold before the grid renders, because Meta becomes the grid's
		// DataSource.
		if (!IsInitialized || Meta == null)
		{
			builder.OpenComponent<LoadingMessage>(0);
			builder.CloseComponent();
			return;
		}

		builder.OpenComponent<FilterBar>(1);
		// ClearAction is passed as a plain delegate, while OnLayerRemoved is wrapped in an
		// EventCallback bound to this component.
		builder.AddComponentParameter(2, "ClearAction", new Func<Task>(ClearFilters));
		// An EventCallback created with this as receiver re-renders this component after
		// RefreshData completes.
		builder.AddComponentParameter(3, "OnLayerRemoved", EventCallback.Factory.Create(this, new Func<Task>(RefreshData)));
		builder.CloseComponent();
		// Emitted as raw markup rather than an element frame, so the diff treats it as one static
		// block.
		builder.AddMarkupContent(4, "<br />");

		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "flex-grow-1");
		builder.OpenComponent<SfGrid<DimensionViewModel>>(7);
		builder.AddComponentParameter(8, "DataSource", Meta);
		builder.AddComponentParameter(9, "AllowPaging", true);
		builder.AddComponentParameter(10, "AllowSorting", true);
		builder.AddComponentParameter(11, "AllowGrouping", true);
		builder.AddComponentParameter(12, "AllowFiltering", true);
		builder.AddComponentParameter(13, "AllowExcelExport", true);
		builder.AddComponentParameter(14, "AllowTextWrap", true);
		builder.AddComponentParameter(15, "AllowResizing", true);
		builder.AddComponentParameter(16, "AllowReordering", false);
		builder.AddComponentParameter(17, "EnableAltRow", true);
		builder.AddComponentParameter(18, "ContextMenuItems", GridContextMenuItems);
		builder.AddComponentParameter(19, "AutoFit", true);
		builder.AddComponentParameter(20, "ChildContent", (RenderFragment)BuildGridContent);
		// Blazor fills the reference only after the grid has rendered, so DataGrid is still unset
		// while the first BuildRenderTree pass runs.
		builder.AddComponentReferenceCapture(21, component => DataGrid = (SfGrid<DimensionViewModel>)component);
		builder.CloseComponent();
		builder.CloseElement();

		// The dialog exists in the tree only while DetailMetaIds is non-null. Clearing it removes
		// the component, and OnCloseItemDetail is invoked when the dialog closes.
		if (DetailMetaIds != null)
		{
			builder.OpenComponent<ViewItemDetail>(22);
			builder.AddComponentParameter(23, "MetaIds", DetailMetaIds);
			builder.AddComponentParameter(24, "OnClose", EventCallback.Factory.Create(this, new System.Action(OnCloseItemDetail)));
			builder.AddComponentReferenceCapture(25, component => ItemDetailsDialog = (ViewItemDetail)component);
			builder.CloseComponent();
		}
	}

	/// <summary>
	/// Rendered as the grid's ChildContent fragment, so its sequence numbers start again at 0
	/// independently of BuildRenderTree.
	/// </summary>
	private void BuildGridContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<GridSelectionSettings>(0);
		builder.AddComponentParameter(1, "Type", SelectionType.Multiple);
		builder.CloseComponent();

		builder.OpenComponent<GridEvents<DimensionViewModel>>(2);
		builder.AddComponentParameter(3, "OnContextMenuClick", EventCallback.Factory.Create<ContextMenuClickEventArgs<DimensionViewModel>>(this, OnContextMenuClick));
		builder.AddComponentParameter(4, "ExcelQueryCellInfoEvent", new System.Action<ExcelQueryCellInfoEventArgs<DimensionViewModel>>(ExcelQueryCellInfoHandler));
		// Load is bound to a parameterless Func<Task>, so the object argument the grid supplies is
		// discarded.
		builder.AddComponentParameter(5, "Load", EventCallback.Factory.Create<object>(this, new Func<Task>(GridOnLoad)));
		builder.AddComponentParameter(6, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<DimensionViewModel>>(this, new Func<ActionEventArgs<DimensionViewModel>, Task>(ActionCompletedHandler)));
		builder.AddComponentParameter(7, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<DimensionViewModel>>(this, new Func<ActionEventArgs<DimensionViewModel>, Task>(ActionBeginHandler)));
		builder.CloseComponent();

		builder.OpenComponent<GridTemplates>(8);
		builder.AddComponentParameter(9, "Toolbar", (RenderFragment<object>)ToolbarTemplate);
		builder.CloseComponent();

		builder.OpenComponent<GridPageSettings>(10);
		// PageSize sets the initial page length, and ViewGlobals.PageSizes supplies the choices
		// offered in the pager.
		builder.AddComponentParameter(11, "PageSize", PageSize);
		builder.AddComponentParameter(12, "PageSizes", ViewGlobals.PageSizes);
		builder.CloseComponent();

		builder.OpenComponent<GridColumns>(13);
		builder.AddComponentParameter(14, "ChildContent", (RenderFragment)BuildColumns);
		builder.CloseComponent();
	}

	/// <summary>
	/// The toolbar gets this view as Grid, so toolbar actions run against this grid's state.
	/// </summary>
	private RenderFragment ToolbarTemplate(object context) => builder =>
	{
		builder.OpenComponent<IxlalixGridToolbar<DimensionViewModel>>(0);
		builder.AddComponentParameter(1, "Grid", this);
		builder.CloseComponent();
	};

	/// <summary>
	/// Each AddColumn call opens its own region (0 to 13), so the inner sequence numbers 0 to 9
	/// repeat safely. The flag column after them uses 14 to 17 so it does not clash with any region
	/// number.
	/// </summary>
	private void BuildColumns(RenderTreeBuilder builder)
	{
		// LabelTemplate turns each label into a link that opens the item detail. The Contains
		// operator replaces the grid's default filter operator for this column.
		AddColumn(builder, 0, nameof(DimensionViewModel.Label), MetaPropertyResources.Dimension_Label_Label,
			Header("FilterBar_StartsWith_Text.Text", string.Empty),
			containsFilter: true, template: LabelTemplate);

		AddColumn(builder, 1, nameof(DimensionViewModel.DimensionType), MetaPropertyResources.Dimension_DimensionType_Label,
			Header("FilterBar_Contains_Text.Text", string.Empty),
			textAlign: TextAlign.Justify, filterTemplate: TypeFilterTemplate);

		AddColumn(builder, 2, nameof(DimensionViewModel.UseCount), MetaPropertyResources.Dimension_UseCount_Label,
			Header("FilterBar_Gt_Text.Text", BooleanString.String),
			textAlign: TextAlign.Justify);

		AddColumn(builder, 3, nameof(DimensionViewModel.LibraryId), MetaPropertyResources.Dimension_LibraryId_Label,
			Header("FilterBar_StartsWith_Text.Text", string.Empty),
			isIdentity: false, containsFilter: true);

		AddColumn(builder, 4, nameof(DimensionViewModel.Def), MetaPropertyResources.Dimension_Def_Label,
			Header("FilterBar_Contains_Text.Text", string.Empty),
			containsFilter: true);

		AddColumn(builder, 5, nameof(DimensionViewModel.IsMasterDimension), MetaPropertyResources.Dimension_IsMasterDimension_Label,
			Header("FilterBar_Contains_Text.Text", BooleanString.String),
			width: "100", textAlign: TextAlign.Justify, filterTemplate: MasterFilterTemplate);

		// The cell shows ChartObject. SheetLinkTemplate renders it as a link only when the row has
		// a SheetId.
		AddColumn(builder, 6, nameof(DimensionViewModel.ChartObject), MetaPropertyResources.Dimension_LocationDescription_Label,
			Header("FilterBar_StartsWith_Text.Text", string.Empty),
			containsFilter: true, template: SheetLinkTemplate);

		// These three fields are passed as string literals rather than nameof, so the compiler
		// will not flag them if the view model's properties are renamed.
		AddColumn(builder, 7, "Cardinal", MetaPropertyResources.Dimension_Cardinal_Label,
			Header("FilterBar_Gt_Text.Text", BooleanString.String),
			isIdentity: false, textAlign: TextAlign.Justify);

		AddColumn(builder, 8, "Fieldname", MetaPropertyResources.Dimension_Fieldname_Label,
			Header("FilterBar_Gt_Text.Text", BooleanString.String),
			isIdentity: false, textAlign: TextAlign.Right);

		AddColumn(builder, 9, "ItemVisibility", MetaPropertyResources.Meta_ItemVisibility_Label,
			Header("FilterBar_Contains_Text.Text", string.Empty),
			width: "100", textAlign: TextAlign.Justify, filterTemplate: VisibilityFilterTemplate);

		AddColumn(builder, 10, nameof(DimensionViewModel.CheckResult), MetaPropertyResources.Dimension_CheckResult_Label,
			Header("FilterBar_StartsWith_Text.Text", string.Empty),
			isIdentity: false, containsFilter: true);

		AddColumn(builder, 11, nameof(DimensionViewModel.Tags), MetaPropertyResources.Dimension_Tags_Label,
			Header("FilterBar_Contains_Text.Text", string.Empty),
			isIdentity: false, containsFilter: true);

		AddColumn(builder, 12, nameof(DimensionViewModel.Description), MetaPropertyResources.Dimension_Description_Label,
			Header("FilterBar_Contains_Text.Text", string.Empty),
			isIdentity: false, containsFilter: true);

		AddColumn(builder, 13, nameof(DimensionViewModel.Grouping), MetaPropertyResources.Dimension_Grouping_Label,
			Header("FilterBar_StartsWith_Text.Text", string.Empty),
			isIdentity: false, textAlign: TextAlign.Right, filterTemplate: GroupingFilterTemplate);

		// Placed outside any region. Changing a flag value in this column calls DropdownChanged.
		builder.OpenComponent<GridFlagColumn>(14);
		builder.AddComponentParameter(15, "Field", "FlagInterpretation");
		builder.AddComponentParameter(16, "DataSource", dropDownLst);
		builder.AddComponentParameter(17, "ValueChange", new Func<ChangeEventArgs<string, DropdownItem>, Task>(DropdownChanged));
		builder.CloseComponent();
	}

	/// <summary>
	/// Every optional argument adds its parameter only when supplied, so omitted ones keep the
	/// GridColumn defaults. isIdentity is nullable so that null omits the parameter while false
	/// sets it explicitly. Each parameter keeps a fixed sequence number whether or not it is
	/// emitted, which keeps the diff stable.
	/// </summary>
	private static void AddColumn(RenderTreeBuilder builder, int region, string field, string headerText, RenderFragment<object> headerTemplate,
		bool? isIdentity = null, string? width = null, TextAlign? textAlign = null, bool containsFilter = false,
		RenderFragment<object>? template = null, RenderFragment<object>? filterTemplate = null)
	{
		builder.OpenRegion(region);
		builder.OpenComponent<GridColumn>(0);
		if (isIdentity.HasValue)
		{
			builder.AddComponentParameter(1, "IsIdentity", isIdentity.Value);
		}
		builder.AddComponentParameter(2, "Field", field);
		if (width != null)
		{
			builder.AddComponentParameter(3, "Width", width);
		}
		if (textAlign.HasValue)
		{
			builder.AddComponentParameter(4, "TextAlign", textAlign.Value);
		}
		if (containsFilter)
		{
			builder.AddComponentParameter(5, "FilterSettings", new FilterSettings { Operator = Syncfusion.Blazor.Operator.Contains });
		}
		builder.AddComponentParameter(6, "HeaderText", headerText);
		builder.AddComponentParameter(7, "HeaderTemplate", headerTemplate);
		if (template != null)
		{
			builder.AddComponentParameter(8, "Template", template);
		}
		if (filterTemplate != null)
		{
			builder.AddComponentParameter(9, "FilterTemplate", filterTemplate);
		}
		builder.CloseComponent();
		builder.CloseRegion();
	}

	/// <summary>
	/// The grid's context argument is ignored. The second argument is passed through unchanged as
	/// the header component's TextAlign string, either empty or BooleanString.String in
	/// BuildColumns.
	/// </summary>
	private static RenderFragment<object> Header(string message, string textAlign) => context => builder =>
	{
		builder.OpenComponent<IxlalixGridHeader>(0);
		builder.AddComponentParameter(1, "Resource", message);
		builder.AddComponentParameter(2, "TextAlign", textAlign);
		builder.CloseComponent();
	};

	private RenderFragment LabelTemplate(object context)
	{
		// The returned fragment captures this row's instance, so each link's click handler passes
		// its own MetaId to ShowItemDetail.
		var dimension = context as DimensionViewModel;
		return builder =>
		{
			builder.OpenElement(0, "span");
			builder.OpenElement(1, "a");
			builder.AddAttribute(2, "href", string.Empty);
			// The empty href keeps the anchor styled as a link. Together with preventDefault on
			// the next line, a click runs only ShowItemDetail and does not navigate.
			builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowItemDetail(dimension.MetaId)));
			builder.AddEventPreventDefaultAttribute(4, "onclick", true);
			builder.AddContent(5, dimension.Label);
			builder.CloseElement();
			builder.CloseElement();
		};
	}

	private RenderFragment SheetLinkTemplate(object context)
	{
		var dimension = context as DimensionViewModel;
		return builder =>
		{
			// The null-conditional yields int?. For a null SheetId, null > 0 is false, so null and
			// empty ids both fall through to the plain span.
			if (dimension.SheetId?.Length > 0)
			{
				builder.OpenElement(0, "a");
				// The link opens the sheet in a new tab. The branches use distinct sequence
				// numbers (0 to 4 and 5 to 6), so switching between them is diffed correctly.
				builder.AddAttribute(1, "href", GetSheetUrl(dimension.SheetId));
				builder.AddAttribute(2, "target", "_blank");
				builder.AddAttribute(3, "title", PageAnalysis.OpenAppSheet);
				builder.AddContent(4, dimension.ChartObject);
				builder.CloseElement();
				return;
			}
			builder.OpenElement(5, "span");
			builder.AddContent(6, dimension.ChartObject);
			builder.CloseElement();
		};
	}

	/// <summary>
	/// Each filter template wraps a render method in a fragment and passes the grid's filter
	/// context through unchanged.
	/// </summary>
	private RenderFragment TypeFilterTemplate(object context) => builder => RenderTypeFilter(builder, context);

	private RenderFragment MasterFilterTemplate(object context) => builder => RenderMasterFilter(builder, context);

	private RenderFragment VisibilityFilterTemplate(object context) => builder => RenderVisibilityFilter(builder, context);

	private RenderFragment GroupingFilterTemplate(object context) => builder => RenderGroupingFilter(builder, context);

	/// <summary>
	/// Wires dropdown value changes to DropdownChanged, while EqualsFilterOptions below wires them
	/// to DropdownChangedEquals. Both share AddFilterOptions for the rest of the setup.
	/// </summary>
	private void TypeFilterOptions(RenderTreeBuilder builder)
	{
		AddFilterOptions(builder, DropdownChanged);
	}

	private void EqualsFilterOptions(RenderTreeBuilder builder)
	{
		AddFilterOptions(builder, DropdownChangedEquals);
	}

	/// <summary>
	/// Sets up the event binding and field mapping inside a dropdown list. Text and Value both map
	/// to "Label", so the selected value reported to valueChange is the item's label text.
	/// </summary>
	private void AddFilterOptions(RenderTreeBuilder builder, Func<ChangeEventArgs<string, DropdownItem>, Task> valueChange)
	{
		builder.OpenComponent<DropDownListEvents<string, DropdownItem>>(0);
		builder.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, DropdownItem>>(this, valueChange));
		builder.CloseComponent();
		builder.OpenComponent<DropDownListFieldSettings>(2);
		builder.AddComponentParameter(3, "Text", "Label");
		builder.AddComponentParameter(4, "Value", "Label");
		builder.CloseComponent();
	}

	#endregion
}
