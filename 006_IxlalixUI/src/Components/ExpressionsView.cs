/*
 * Renders a grid of expression rows (ExpressionViewModel) and wires up the popups that open from
 * its cells. Until IsInitialized is true and Meta is set, only a loading message is drawn. After
 * that, one render pass draws a filter bar, the grid with its settings, events, templates and
 * columns, an item-detail view while DetailMetaIds is set, a decoder dialog and a complexity-score
 * table. Cells pass data to the popups through fields: ShowDecoderDialogAsync copies an expression
 * into the decoder fields, and ShowComplexityScoreAsync fills scoreDetails and scoreFormula before
 * opening its table. The popups are reached through component references captured during
 * rendering. Three filterable columns build their filter UI through small state objects that carry
 * the grid's filter context into a render method.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.ViewModels.Syntax;
using Ixlalix.UI.Components.DropdownItems;
using Ixlalix.UI.Components.Dialogs;
using Ixlalix.UI.Helpers;
using Ixlalix.UI.Resources.Pages.Analyze;

using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Ixlalix.Shared.Models;
using System.Net;



namespace Ixlalix.UI.Components;
public partial class ExpressionsView : SfGridCommon<ExpressionViewModel>
{
	/// <summary>
	/// Reference to the decoder dialog, assigned by the reference capture in BuildRenderTree. It is
	/// null until the first non-loading render, so ShowDecoderDialogAsync can only open the dialog
	/// after the grid has been drawn at least once.
	/// </summary>
	private ExpressionDecoderDialog decoderDialog;
	/// <summary>
	/// Text the decoder dialog displays. ShowDecoderDialogAsync puts either Def or DefExpanded
	/// here, and each render passes it to the dialog as a parameter. It starts as an empty string,
	/// so the dialog gets a non-null value on renders before any expression is chosen.
	/// </summary>
	private string decoderClick = string.Empty;
	/// <summary>
	/// Identifier list of the last expression sent to the decoder. It is null until the first
	/// request and is passed to the dialog as is.
	/// </summary>
	private List<ExpressionIdentifierViewModel> decoderIdentifiers;
	/// <summary>
	/// Check result of the last expression sent to the decoder. Like decoderClick, it starts empty
	/// rather than null.
	/// </summary>
	private string decoderCheckResult = string.Empty;
	/// <summary>
	/// Complexity score of the decoded expression, held as text. It is set only when the object
	/// given to ShowDecoderDialogAsync is an ExpressionViewModel; otherwise it keeps its earlier
	/// value.
	/// </summary>
	private string decoderScore = string.Empty;
    /// <summary>
    /// Score popup opened by ShowComplexityScoreAsync. It is captured during render in the same way
    /// as decoderDialog, so it is also null until the first non-loading render.
    /// </summary>
    private ExpressionComplexityScoreTable scoreTable;
    /// <summary>
    /// Score breakdown of the most recently clicked score cell. Each render passes it to the score
    /// table as a parameter.
    /// </summary>
    private ExpressionComplexityScoreViewModel scoreDetails;
    /// <summary>
    /// HTML-encoded text of DefExpanded, possibly shortened, shown in the score table. It stays
    /// null until a score cell has been clicked.
    /// </summary>
    private string? scoreFormula;

    /// <summary>
    /// Items for the flag column. InitDropdownsAsync sets this list, and BuildRenderTree hands it
    /// to GridFlagColumn. Until InitDropdownsAsync runs, the column receives null.
    /// </summary>
    private List<DropdownItem> flagDropdown;

	/// <summary>
	/// Loads the rows that serve as dropdown source from the base class, then builds the flag items
	/// from them in a single step.
	/// </summary>
	protected async override Task InitDropdownsAsync()
	{
        // The keyed string given to the factory uses the same key as the flag column's first
        // parameter near the end of the column list. Keep the two keys in step when either one
        // changes.
        IEnumerable<ExpressionViewModel> src = await GetDropdownSource(); flagDropdown = DropdownListFactory.GetFlagDropdownList(StringTable.bhg(-874727952), src);
	}

	/// <summary>
	/// Prepares and opens the decoder dialog for one expression. The dialog's contents come only
	/// from the fields filled here, because BuildRenderTree passes those fields to the dialog as
	/// parameters. The callback is given to each ExpressionTextDisplay cell, together with that
	/// cell's row.
	/// </summary>
	private async Task ShowDecoderDialogAsync(IParseableExpressionViewModel obj, bool expanded)
	{
		// Chooses which form of the expression to show. For example, with expanded false and Def
		// "Sum(X)", decoderClick becomes "Sum(X)" whatever DefExpanded holds; with expanded true
		// it becomes DefExpanded.
		decoderClick = (expanded ? obj.DefExpanded : obj.Def);
		decoderIdentifiers = obj.ExpressionIdentifiers;
		decoderCheckResult = obj.CheckResult;

		// The as cast gives null for any IParseableExpressionViewModel that is not an
		// ExpressionViewModel, and then the score field is left unchanged.
		ExpressionViewModel expressionViewModel = obj as ExpressionViewModel;
		if(expressionViewModel != null) decoderScore = expressionViewModel.ComplexityScore.ToString();
		// StateHasChanged comes before ShowAsync so the new field values are queued as the
		// dialog's parameters before it is opened. Swapping the two lines could open the dialog
		// with the previous expression's values.
		StateHasChanged();
		await decoderDialog.ShowAsync();
	}

	/// <summary>
	/// Shows the score breakdown of one row in a popup placed at the mouse position of the click
	/// that called it. The caller is the score cell's click callback in BuildRenderTree, which
	/// passes its own row and the MouseEventArgs.
	/// </summary>
	private async Task ShowComplexityScoreAsync(MouseEventArgs args, ExpressionViewModel expr)
	{
		scoreDetails = expr.ComplexityScoreDetails;
		// Formulas longer than 500 characters are cut to their first 500 characters, encoded, and
		// given a keyed suffix; shorter ones are encoded whole. Cutting before encoding means an
		// entity such as "&lt;" is never split, but the encoded text can be longer than 500
		// characters. Example: a 1,200-character formula keeps characters 0 to 499 plus the
		// suffix. A formula of exactly 500 characters is encoded whole and gets no suffix.
		scoreFormula = expr.DefExpanded.Length > 500
			? WebUtility.HtmlEncode(expr.DefExpanded.Substring(startIndex: 0, length: 500)) + StringTable.bhg(-874723545)
			: WebUtility.HtmlEncode(expr.DefExpanded);
		// ClientX and ClientY are viewport coordinates of the click. scoreDetails and scoreFormula
		// reach the table only on the next render of this view. That render comes from the
		// ComponentBase handling of event callbacks created with this view as their receiver, as
		// the score cell's callback is.
		await scoreTable.ShowAtAsync(args.ClientX, args.ClientY);
	}

	/// <summary>
	/// Builds the whole view by hand with a RenderTreeBuilder. The first integer in each call is a
	/// sequence number that Blazor's diff uses to match frames between renders. Each must be a
	/// fixed literal and unique within the method. The three dropdown-settings helpers below use
	/// numbers from gaps left here (75–80, 146–151, 260–265), so new frames need numbers that none
	/// of these use.
	/// </summary>
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		// Only the loading component is drawn until the base class reports initialization and Meta
		// exists, because Meta is passed into the grid call. The dialogs are not drawn in this
		// branch either, so their captured references stay null while it is taken.
		if (!IsInitialized || Meta == null)
		{
			__builder.OpenComponent<Ixlalix.UI.Components.LoadingMessage>(0);
			__builder.CloseComponent();
		}
		else
		{
			// The filter bar gets ClearFilters as a plain delegate and RefreshData as an
			// EventCallback bound to this view. Only the EventCallback makes Blazor re-render this
			// view by itself after the handler finishes.
			__builder.OpenComponent<Ixlalix.UI.Components.FilterBar>(1);
			__builder.AddComponentParameter(2, StringTable.bhg(-874727961), (object)new Func<Task>(ClearFilters)                                     );
			__builder.AddComponentParameter(3, StringTable.bhg(-874727983), (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this
																							, new Func<Task>(RefreshData)
																							)
										);
			__builder.CloseComponent();
			__builder.AddMarkupContent(4, StringTable.bhg(-874729517));
			// Wrapper element around the grid, with two keyed attributes. It is closed right after
			// the grid call, before the optional item-detail view.
			__builder.OpenElement(5, StringTable.bhg(-874726976));
			__builder.AddAttribute(6, StringTable.bhg(-874728002), StringTable.bhg(-874723602));
			__builder.AddAttribute(7, StringTable.bhg(-874726982), StringTable.bhg(-874728029));
			// The arguments come in pairs of a sequence number followed by a value: Meta, a keyed
			// string, ten booleans of which only the one after sequence 20 is false,
			// GridContextMenuItems, a child fragment holding the grid's settings, events,
			// templates and columns, and finally a callback that stores the grid. To change one
			// flag, count the pairs to find it.
			ho.bwo<ExpressionViewModel>
			(
				__builder
				, 8
				, 9
				, StringTable.bhg(-874723619)
				, 10
				, Meta
				, 11
				, StringTable.bhg(-874728079)
				, 12
				, true
				, 13
				, true
				, 14
				, true
				, 15
				, true
				, 16
				, true
				, 17
				, true
				, 18
				, true
				, 19
				, true
				, 20
				, false
				, 21
				, true
					, 22
					, GridContextMenuItems
				, 23
				, true
					, 24
					, (RenderFragment)(__builder2 =>
					{
						// Multiple rows can be selected at the same time.
						__builder2.OpenComponent<Syncfusion.Blazor.Grids.GridSelectionSettings>(25);
						__builder2.AddComponentParameter(26, StringTable.bhg(-874726888), (object)Syncfusion.Blazor.Grids.SelectionType.Multiple);
						__builder2.CloseComponent();
						__builder2.AddMarkupContent(27, StringTable.bhg(-874723694));
						// Grid events in this order: context-menu clicks go to OnContextMenuClick,
						// the Excel cell-info query goes to ExcelQueryCellInfoHandler, a load
						// event goes to GridOnLoad, and two ActionEventArgs events go to
						// ActionCompletedHandler and ActionBeginHandler.
						__builder2.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<ExpressionViewModel>>(28);
						__builder2.AddComponentParameter(29, StringTable.bhg(-874728137), (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<ExpressionViewModel>>((object)this, new System.Action<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<ExpressionViewModel>>(OnContextMenuClick)));
						// The Excel handler is passed as a plain Action rather than an
						// EventCallback, so running it does not by itself cause this view to
						// re-render.
						__builder2.AddComponentParameter(30, StringTable.bhg(-874719555), (object)new System.Action<Syncfusion.Blazor.Grids.ExcelQueryCellInfoEventArgs<ExpressionViewModel>>(ExcelQueryCellInfoHandler));
                        // GridOnLoad takes no arguments. The Create<object> overload that accepts
                        // a Func<Task> wraps it, and whatever object the grid supplies is ignored.
                        __builder2.AddComponentParameter(31, StringTable.bhg(-874728172), (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>((object)this, new Func<Task>(GridOnLoad)));
                        __builder2.AddComponentParameter(32, StringTable.bhg(-874728182), (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<ExpressionViewModel>>((object)this, new System.Func<Syncfusion.Blazor.Grids.ActionEventArgs<ExpressionViewModel>, Task>(ActionCompletedHandler)));
						__builder2.AddComponentParameter(33, StringTable.bhg(-874728207), (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<ExpressionViewModel>>((object)this, new System.Func<Syncfusion.Blazor.Grids.ActionEventArgs<ExpressionViewModel>, Task>(ActionBeginHandler)                    ));
						__builder2.CloseComponent();
						__builder2.AddMarkupContent(34, StringTable.bhg(-874723694));
						__builder2.OpenComponent<Syncfusion.Blazor.Grids.GridTemplates>(35);
                        // The toolbar template ignores its context and renders IxlalixGridToolbar,
                        // passing this view as the toolbar's only parameter.
                        __builder2.AddAttribute(36, StringTable.bhg(-874728227), (MulticastDelegate)((RenderFragment<object>) (context => (__builder3 =>
                                                                                        {
                            __builder3.OpenComponent<Ixlalix.UI.Components.IxlalixGridToolbar<ExpressionViewModel>>(37);
                            __builder3.AddComponentParameter(38, StringTable.bhg(-874728278), (object)this);
                            __builder3.CloseComponent();
                        }                                                                                           ))));
                        __builder2.CloseComponent();
						__builder2.AddMarkupContent(39, StringTable.bhg(-874723694));
						__builder2.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(40);
						__builder2.AddAttribute(41, StringTable.bhg(-874725807), (MulticastDelegate)((RenderFragment)(__builder3 =>
						{
							// Label column. It sets a keyed field, FilterSettings with operator
							// value 5, a further keyed value, the localized label, a header
							// template and a cell template. The other text columns below repeat
							// this FilterSettings shape; the numeric columns and the columns with
							// a custom filter template leave it out.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(42);
							__builder3.AddComponentParameter(43, StringTable.bhg(-874728293), (object)StringTable.bhg(-874727435));
							__builder3.AddComponentParameter(44, StringTable.bhg(-874728351), (object)new Syncfusion.Blazor.Grids.FilterSettings()
							{
                                Operator = new Operator?((Operator)5)
                            });
							__builder3.AddComponentParameter(45, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447));
							__builder3.AddComponentParameter(46, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_Label_Label);
                            // Header templates ignore their context and draw IxlalixGridHeader
                            // with two keyed values. Each column below follows the same pattern,
                            // with its own first value.
                            __builder3.AddAttribute(47, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>) ((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(48);
                                __builder4.AddComponentParameter(49, StringTable.bhg(-874726524), (object)StringTable.bhg(-874723911));
                                __builder4.AddComponentParameter(50, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(51, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
								// The grid passes the row as an object. The as cast turns it back
								// into ExpressionViewModel, and the closure below captures it, so
								// each row's callback refers to its own row.
								Ixlalix.Shared.ViewModels.ExpressionViewModel obj = context as Ixlalix.Shared.ViewModels.ExpressionViewModel;
								__builder4.OpenElement(52, StringTable.bhg(-874726724));
								__builder4.OpenElement(53, StringTable.bhg(-874726729));
								__builder4.AddAttribute(54, StringTable.bhg(-874726982), StringTable.bhg(-874726737));
								__builder4.AddAttribute(55, StringTable.bhg(-874726822), string.Empty);
								// A click on the inner element opens the item detail for this
								// row's MetaId. Because the callback is created with this view as
								// receiver, the view re-renders afterwards, which is when the
								// detail view can appear.
								__builder4.AddAttribute(56, StringTable.bhg(-874726835), Microsoft.AspNetCore.Components.EventCallback.Factory.Create
									(this, new System.Action(() =>
									{
										ShowItemDetail(obj.MetaId);
									}
									)));
								// Prevent-default is set on the same keyed event as the callback,
								// so the browser's own handling of that event on the element does
								// not run when the row's detail opens.
								Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder4, 57, StringTable.bhg(-874726835), true);
								__builder4.CloseElement();
								// The label is written after the inner element has closed, so it
								// sits beside that element inside the outer one rather than within
								// it.
								__builder4.AddContent(58, obj.Label);
								__builder4.CloseElement();
							}))));
							__builder3.CloseComponent();
							__builder3.AddMarkupContent(59, StringTable.bhg(-874714926));
                            // Location column. It sets no FilterSettings and uses a filter
                            // template built by LocationFilterTemplate instead.
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(60);
							__builder3.AddComponentParameter(61, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723420));
                            __builder3.AddComponentParameter(62, StringTable.bhg(-874728328), (object)StringTable.bhg(-874727776)                                     );
							__builder3.AddComponentParameter(63, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_PropertyLocation_Label);
							__builder3.AddAttribute(64, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(65);
                                __builder4.AddComponentParameter(66, StringTable.bhg(-874726524), (object)StringTable.bhg(-874723936));
                                __builder4.AddComponentParameter(67, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							// The method group converts to RenderFragment<object>, so each time
							// the grid renders this filter it calls LocationFilterTemplate with
							// its own context.
							__builder3.AddAttribute(68, StringTable.bhg(-874727470), (MulticastDelegate)new RenderFragment<object>(LocationFilterTemplate));
							__builder3.CloseComponent();

							// Sequence numbers jump from 68 to 81 here because
							// LocationFilterDropdownSettings uses 75–80.
							__builder3.AddMarkupContent(81, StringTable.bhg(-874714926));
							// Chart-object column, with a text filter and a cell template that
							// shows the chart object either as a link or as plain text.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(82);
							__builder3.AddComponentParameter(83, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723731));
							__builder3.AddComponentParameter(84, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447));
							__builder3.AddComponentParameter(85, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																    );
                            __builder3.AddComponentParameter(86, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_ChartObject_Label);
							__builder3.AddAttribute(87, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(88);
                                __builder4.AddComponentParameter(89, StringTable.bhg(-874726524), (object)StringTable.bhg(-874723966));
                                __builder4.AddComponentParameter(90, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(91, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
								Ixlalix.Shared.ViewModels.ExpressionViewModel obj = context as Ixlalix.Shared.ViewModels.ExpressionViewModel;
								// SheetId?.Length > 0 is false for both a null and an empty
								// SheetId, because a lifted comparison with null gives false. Only
								// a sheet id of length 1 or more produces the linked form.
								if (obj.SheetId?.Length > 0)
								{
									// Linked form: GetSheetUrl builds the address from SheetId, a
									// second keyed attribute pair is added, and the OpenAppSheet
									// resource text goes on a further keyed attribute. The content
									// is ChartObject.
									__builder4.OpenElement(92, StringTable.bhg(-874726729));
									__builder4.AddAttribute(93, StringTable.bhg(-874726822), GetSheetUrl(obj.SheetId));
                                    __builder4.AddAttribute(94, StringTable.bhg(-874718341), StringTable.bhg(-874718360));
                                    __builder4.AddAttribute(95, StringTable.bhg(-874726782), Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.OpenAppSheet);
									__builder4.AddContent(96, obj.ChartObject);
									__builder4.CloseElement();
								}
								else
								{
									// Plain form for rows without a sheet id: ChartObject alone,
									// with no address.
									__builder4.OpenElement(97, StringTable.bhg(-874726724));
									__builder4.AddContent(98, obj.ChartObject);
									__builder4.CloseElement();
								}
							}))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(99, StringTable.bhg(-874714926));
							// Definition column, with a text filter and a cell rendered by
							// ExpressionTextDisplay.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(100);
							__builder3.AddComponentParameter(101, StringTable.bhg(-874728293), (object)StringTable.bhg(-874719614));
							__builder3.AddComponentParameter(102, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447));
							__builder3.AddComponentParameter(103, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
                            __builder3.AddComponentParameter(104, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_Def_Label);
							__builder3.AddAttribute(105, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(106);
                                __builder4.AddComponentParameter(107, StringTable.bhg(-874726524), (object)StringTable.bhg(-874723993));
                                __builder4.AddComponentParameter(108, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(109, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                Ixlalix.Shared.ViewModels.ExpressionViewModel obj = context as Ixlalix.Shared.ViewModels.ExpressionViewModel;
                                // ExpressionTextDisplay receives the row as
                                // IParseableExpressionViewModel, ShowDecoderDialogAsync as its
                                // callback, and false as its third parameter. The expanded column
                                // below passes true in that same position.
                                __builder4.OpenComponent<Ixlalix.UI.Components.ExpressionTextDisplay>(110);
                                __builder4.AddComponentParameter(111, StringTable.bhg(-874719805), (object)(IParseableExpressionViewModel)obj);
                                __builder4.AddComponentParameter(112, StringTable.bhg(-874729275), (object)new Func
                                    <IParseableExpressionViewModel		, bool		, Task >
                                    (ShowDecoderDialogAsync      ));
                                __builder4.AddComponentParameter(113, StringTable.bhg(-874710447), (object)false);
                                __builder4.CloseComponent();
                            }))));
                            __builder3.CloseComponent();

							__builder3.AddMarkupContent(114, StringTable.bhg(-874728412));
							// Column for the expanded definition. It fills a cell only when the
							// expanded text differs from Def.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(115);
							__builder3.AddComponentParameter(116, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723745));
							__builder3.AddComponentParameter(117, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447));
							__builder3.AddComponentParameter(118, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
                            __builder3.AddComponentParameter(119, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_DefExpandedIfDifferent_Label);
							__builder3.AddAttribute(120, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(121);
                                __builder4.AddComponentParameter(122, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724020));
                                __builder4.AddComponentParameter(123, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(124, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                Ixlalix.Shared.ViewModels.ExpressionViewModel obj = context as Ixlalix.Shared.ViewModels.ExpressionViewModel;
                                // String != compares values, so the cell stays empty when
                                // expansion left the text unchanged. For example, Def "Sum(Sales)"
                                // with the same DefExpanded shows nothing. A null on exactly one
                                // side counts as a difference.
                                if (obj.DefExpanded != obj.Def)
                                {
                                    __builder4.OpenComponent<Ixlalix.UI.Components.ExpressionTextDisplay>(125);
                                    __builder4.AddComponentParameter(126, StringTable.bhg(-874719805), (object)(IParseableExpressionViewModel)obj);
                                    __builder4.AddComponentParameter(127, StringTable.bhg(-874729275), (object)new Func
                                        <IParseableExpressionViewModel		, bool		, Task >
                                        (ShowDecoderDialogAsync  ));
                                    // true here is the only difference from the Def column's
                                    // ExpressionTextDisplay.
                                    __builder4.AddComponentParameter(128, StringTable.bhg(-874710447), (object)true);
                                    __builder4.CloseComponent();
                                }
                            }))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(129, StringTable.bhg(-874714926));
							// Master-measure column. It uses an alignment value cast from 3, and
							// its filter comes from MasterMeasureFilterTemplate rather than
							// FilterSettings.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(130);
							__builder3.AddComponentParameter(131, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723437));
							__builder3.AddComponentParameter(132, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727776)                                     );
							__builder3.AddComponentParameter(133, StringTable.bhg(-874726558), (object)(Syncfusion.Blazor.Grids.TextAlign)3               );
							__builder3.AddComponentParameter(134, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_IsMasterMeasure_Label);
							__builder3.AddAttribute(135, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(136);
                                __builder4.AddComponentParameter(137, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724060));
                                __builder4.AddComponentParameter(138, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726605));
                                __builder4.CloseComponent();
                            }))));
							// As with the location column, the grid calls this method once per
							// filter render with that render's context.
							__builder3.AddAttribute(139, StringTable.bhg(-874727470), (MulticastDelegate)new RenderFragment<object>(MasterMeasureFilterTemplate));
							__builder3.CloseComponent();

							// 152 follows 139 because MasterMeasureFilterDropdownSettings uses
							// 146–151.
							__builder3.AddMarkupContent(152, StringTable.bhg(-874714926));
							// Use-count column. It has alignment but no cell template, so the grid
							// shows the field value as it is.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(153);
							__builder3.AddComponentParameter(154, StringTable.bhg(-874728293), (object)StringTable.bhg(-874719581));
							__builder3.AddComponentParameter(155, StringTable.bhg(-874727585), (object)StringTable.bhg(-874728912)                                    );
							__builder3.AddComponentParameter(156, StringTable.bhg(-874726558), (object)(Syncfusion.Blazor.Grids.TextAlign)3               );
							__builder3.AddComponentParameter(157, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_UseCount_Label);
							__builder3.AddAttribute(158, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(159);
                                __builder4.AddComponentParameter(160, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724091));
                                __builder4.AddComponentParameter(161, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726605));
                                __builder4.CloseComponent();
                            }))));
                            __builder3.CloseComponent();

							__builder3.AddMarkupContent(162, StringTable.bhg(-874714926));
							// Library-id column. A keyed boolean parameter is set to false here,
							// as it also is for the check-result, length, tags and description
							// columns further down.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(163);
							__builder3.AddComponentParameter(164, StringTable.bhg(-874728883),
																(object)                         false
																);
							__builder3.AddComponentParameter(165, StringTable.bhg(-874728293), (object)StringTable.bhg(-874719598));
							__builder3.AddComponentParameter(166, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
							__builder3.AddComponentParameter(167, StringTable.bhg(-874728328), (object)StringTable.bhg(-874727447)                                    );
							__builder3.AddComponentParameter(168, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_LibraryId_Label);
							__builder3.AddAttribute(169, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(170);
                                __builder4.AddComponentParameter(171, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724113));
                                __builder4.AddComponentParameter(172, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(173, StringTable.bhg(-874734587));
							// Field-names column, with a text filter. Its cell template wraps
							// FieldNames in an element carrying a keyed attribute.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(174);
                            __builder3.AddComponentParameter(175, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723780));
							__builder3.AddComponentParameter(176, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447)                                     );
							__builder3.AddComponentParameter(177, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
							__builder3.AddComponentParameter(178, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_FieldNames_Label);
							__builder3.AddAttribute(179, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(180);
                                __builder4.AddComponentParameter(181, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724142));
                                __builder4.AddComponentParameter(182, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(183, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
							{
								// Same cast pattern as the other cell templates: the row arrives
								// as an object and is read as ExpressionViewModel.
								Ixlalix.Shared.ViewModels.ExpressionViewModel obj = context as Ixlalix.Shared.ViewModels.ExpressionViewModel;
								__builder4.OpenElement(184, StringTable.bhg(-874726724));
								__builder4.AddAttribute(185, StringTable.bhg(-874726982), StringTable.bhg(-874723463));
								__builder4.AddContent(186, obj.FieldNames);
								__builder4.CloseElement();
							}))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(187, StringTable.bhg(-874714926));
							// Non-set-table-count column, shown with numeric alignment and no cell
							// template.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(188);
							__builder3.AddComponentParameter(189, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723795));
							__builder3.AddComponentParameter(190, StringTable.bhg(-874727585), (object)StringTable.bhg(-874728912)                                    );
							__builder3.AddComponentParameter(191, StringTable.bhg(-874726558), (object)(Syncfusion.Blazor.Grids.TextAlign)3               );
							__builder3.AddComponentParameter(192, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_NonSetTableCount_Label);
							__builder3.AddAttribute(193, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(194);
                                __builder4.AddComponentParameter(195, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724170));
                                __builder4.AddComponentParameter(196, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726605));
                                __builder4.CloseComponent();
                            }))));
                            __builder3.CloseComponent();

							__builder3.AddMarkupContent(197, StringTable.bhg(-874714926));
							// Variable-names column. It is built like the field-names column, but
							// its element gets a different keyed attribute value.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(198);
							__builder3.AddComponentParameter(199, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723820));
							__builder3.AddComponentParameter(200, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447)                                     );
							__builder3.AddComponentParameter(201, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
							__builder3.AddComponentParameter(202, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_VariableNames_Label);
							__builder3.AddAttribute(203, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(204);
                                __builder4.AddComponentParameter(205, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724208));
                                __builder4.AddComponentParameter(206, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(207, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
							{
								Ixlalix.Shared.ViewModels.ExpressionViewModel obj = context as Ixlalix.Shared.ViewModels.ExpressionViewModel;
								__builder4.OpenElement(208, StringTable.bhg(-874726724));
								__builder4.AddAttribute(209, StringTable.bhg(-874726982), StringTable.bhg(-874723492));
								__builder4.AddContent(210, obj.VariableNames);
								__builder4.CloseElement();
							}))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(211, StringTable.bhg(-874734587));
							// Measure-names column, again with a text filter and a single wrapped
							// text value.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(212);
							__builder3.AddComponentParameter(213, StringTable.bhg(-874728293), (object)StringTable.bhg(-874723840));
							__builder3.AddComponentParameter(214, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447)                                     );
							__builder3.AddComponentParameter(215, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
							__builder3.AddComponentParameter(216, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_MeasureNames_Label);
							__builder3.AddAttribute(217, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(218);
                                __builder4.AddComponentParameter(219, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724233));
                                __builder4.AddComponentParameter(220, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(221, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
							{
								Ixlalix.Shared.ViewModels.ExpressionViewModel obj = context as Ixlalix.Shared.ViewModels.ExpressionViewModel;
								__builder4.OpenElement(222, StringTable.bhg(-874726724));
								__builder4.AddAttribute(223, StringTable.bhg(-874726982), StringTable.bhg(-874723518));
								__builder4.AddContent(224, obj.MeasureNames);
								__builder4.CloseElement();
							}))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(225, StringTable.bhg(-874734587));
							// Complexity-score column. Its cell is clickable only for rows whose
							// score details report IsScorable.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(226);
							__builder3.AddComponentParameter(227, StringTable.bhg(-874728293), (object)StringTable.bhg(-874719843));
							__builder3.AddComponentParameter(228, StringTable.bhg(-874727585), (object)StringTable.bhg(-874728912)                                    );
							__builder3.AddComponentParameter(229, StringTable.bhg(-874726558), (object)(Syncfusion.Blazor.Grids.TextAlign)3               );
							__builder3.AddComponentParameter(230, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_ComplexityScore_Label);
							__builder3.AddAttribute(231, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(232);
                                __builder4.AddComponentParameter(233, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724267));
                                __builder4.AddComponentParameter(234, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726605));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(235, StringTable.bhg(-874727453), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
							{
								ExpressionViewModel obj = context as ExpressionViewModel;
								// Scorable rows get a clickable element that shows
								// ComplexityScore, with the click-for-details resource text on a
								// keyed attribute. All other rows show the N/A abbreviation from
								// PageAnalysis, with no handler.
								if (obj.ComplexityScoreDetails.IsScorable)
								{
									__builder4.OpenElement(236, StringTable.bhg(-874726729));
									__builder4.AddAttribute(237, StringTable.bhg(-874726822), string.Empty);
									// The async lambda captures this row's obj and forwards both
									// the row and the MouseEventArgs, because
									// ShowComplexityScoreAsync needs the click coordinates to
									// place the table.
									__builder4.AddAttribute(238, StringTable.bhg(-874726835), Microsoft.AspNetCore.Components.EventCallback.Factory.Create
										<Microsoft.AspNetCore.Components.Web.MouseEventArgs		>
										(this, async (Microsoft.AspNetCore.Components.Web.MouseEventArgs args) =>
										{
											await ShowComplexityScoreAsync(args, obj);
										})
									); Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder4, 239, StringTable.bhg(-874726835), true);
									__builder4.AddAttribute(240, StringTable.bhg(-874726782), Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Text_ClickToShowDetails);
									__builder4.AddContent(241, obj.ComplexityScore);
									__builder4.CloseElement();
								}
								else
								{
									__builder4.OpenElement(242, StringTable.bhg(-874726724));
									__builder4.AddContent(243, Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.Text_NA_Abbreviation);
									__builder4.CloseElement();
								}
							}))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(244, StringTable.bhg(-874734587));
							// Item-visibility column, labelled from the meta resources. Its filter
							// comes from ItemVisibilityFilterTemplate.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(245);
							__builder3.AddComponentParameter(246, StringTable.bhg(-874728293), (object)StringTable.bhg(-874712457));
							__builder3.AddComponentParameter(247, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727776));
							__builder3.AddComponentParameter(248, StringTable.bhg(-874726558), (object)(Syncfusion.Blazor.Grids.TextAlign)3);
							__builder3.AddComponentParameter(249, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Meta_ItemVisibility_Label);
							__builder3.AddAttribute(250, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(251);
                                __builder4.AddComponentParameter(252, StringTable.bhg(-874726524), (object)StringTable.bhg(-874712435));
                                __builder4.AddComponentParameter(253, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.AddAttribute(254, StringTable.bhg(-874727470), (MulticastDelegate)new RenderFragment<object>(ItemVisibilityFilterTemplate));
							__builder3.CloseComponent();

							// 266 follows 254 because ItemVisibilityFilterDropdownSettings uses
							// 260–265.
							__builder3.AddMarkupContent(266, StringTable.bhg(-874734587));
							// Check-result column, with a text filter and the keyed boolean set to
							// false.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(267);
							__builder3.AddComponentParameter(268, StringTable.bhg(-874728883),
																(object)                         false
																);
							__builder3.AddComponentParameter(269, StringTable.bhg(-874728293), (object)StringTable.bhg(-874719683));
							__builder3.AddComponentParameter(270, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447)                                     );
							__builder3.AddComponentParameter(271, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
							__builder3.AddComponentParameter(272, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_CheckResult_Label);
							__builder3.AddAttribute(273, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(274);
                                __builder4.AddComponentParameter(275, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724298));
                                __builder4.AddComponentParameter(276, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
                            __builder3.CloseComponent();

							__builder3.AddMarkupContent(277, StringTable.bhg(-874734587));
							// Definition-length column. It has numeric alignment, the keyed
							// boolean set to false, and no cell template.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(278);
							__builder3.AddComponentParameter(279, StringTable.bhg(-874728883),
																(object)                         false
																);
							__builder3.AddComponentParameter(280, StringTable.bhg(-874728293), (object)StringTable.bhg(-874722601));
							__builder3.AddComponentParameter(281, StringTable.bhg(-874727585), (object)StringTable.bhg(-874728912)                                     );
							__builder3.AddComponentParameter(282, StringTable.bhg(-874726558), (object)(Syncfusion.Blazor.Grids.TextAlign)3                );
							__builder3.AddComponentParameter(283, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_DefLength_Label);
							__builder3.AddAttribute(284, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
							{
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(285);
                                __builder4.AddComponentParameter(286, StringTable.bhg(-874726524), (object)StringTable.bhg(-874724325));
                                __builder4.AddComponentParameter(287, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726605));
                                __builder4.CloseComponent();
                            }))));
                            __builder3.CloseComponent();

							__builder3.AddMarkupContent(288, StringTable.bhg(-874734587));
							// Expanded-definition-length column, set up in the same way as the
							// definition-length column.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(289);
							__builder3.AddComponentParameter(290, StringTable.bhg(-874728883),
																(object)                         false
																);
							__builder3.AddComponentParameter(291, StringTable.bhg(-874728293), (object)StringTable.bhg(-874722653));
							__builder3.AddComponentParameter(292, StringTable.bhg(-874727585), (object)StringTable.bhg(-874728912)                                     );
							__builder3.AddComponentParameter(293, StringTable.bhg(-874726558), (object)(Syncfusion.Blazor.Grids.TextAlign)3                );
							__builder3.AddComponentParameter(294, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_DefExpandedLength_Label);
							__builder3.AddAttribute(295, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
							{
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(296);
                                __builder4.AddComponentParameter(297, StringTable.bhg(-874726524), (object)StringTable.bhg(-874723330));
                                __builder4.AddComponentParameter(298, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726605));
                                __builder4.CloseComponent();
                            }))));
                            __builder3.CloseComponent();

							__builder3.AddMarkupContent(299, StringTable.bhg(-874734587));
							// Tags column, with a text filter and the keyed boolean set to false.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(300);
							__builder3.AddComponentParameter(301, StringTable.bhg(-874728883),
																(object)                         false
																);
							__builder3.AddComponentParameter(302, StringTable.bhg(-874728293), (object)StringTable.bhg(-874719697));
							__builder3.AddComponentParameter(303, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447)                                     );
							__builder3.AddComponentParameter(304, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
							__builder3.AddComponentParameter(305, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_Tags_Label);
							__builder3.AddAttribute(306, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(307);
                                __builder4.AddComponentParameter(308, StringTable.bhg(-874726524), (object)StringTable.bhg(-874723367));
                                __builder4.AddComponentParameter(309, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
                            __builder3.CloseComponent();

							__builder3.AddMarkupContent(310, StringTable.bhg(-874734587));
							// Description column, built in the same way as the tags column.
							__builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(311);
							__builder3.AddComponentParameter(312, StringTable.bhg(-874728883),
																(object)                         false
																);
							__builder3.AddComponentParameter(313, StringTable.bhg(-874728293), (object)StringTable.bhg(-874733633));
							__builder3.AddComponentParameter(314, StringTable.bhg(-874727585), (object)StringTable.bhg(-874727447)                                     );
							__builder3.AddComponentParameter(315, StringTable.bhg(-874728351),
																(object)new Syncfusion.Blazor.Grids.FilterSettings()
																{
                                                                    Operator = new Operator?((Operator)5)
                                                                }
																);
							__builder3.AddComponentParameter(316, StringTable.bhg(-874728370), (object)Ixlalix.Shared.Resources.MetaPropertyResources.Expression_Description_Label);
							__builder3.AddAttribute(317, StringTable.bhg(-874728385), (MulticastDelegate)((RenderFragment<object>)((object context) => (__builder4 =>
                            {
                                __builder4.OpenComponent<Ixlalix.UI.Components.IxlalixGridHeader>(318);
                                __builder4.AddComponentParameter(319, StringTable.bhg(-874726524), (object)StringTable.bhg(-874723385));
                                __builder4.AddComponentParameter(320, StringTable.bhg(-874726558), (object)StringTable.bhg(-874726574));
                                __builder4.CloseComponent();
                            }))));
							__builder3.CloseComponent();

							__builder3.AddMarkupContent(321, StringTable.bhg(-874714926));
                            // Flag column. It receives the keyed field that InitDropdownsAsync
                            // also uses, the flagDropdown items, and DropdownChanged for changes,
                            // passed as a plain Func rather than an EventCallback.
                            __builder3.OpenComponent<Ixlalix.UI.Components.DropdownItems.GridFlagColumn>(322);
							__builder3.AddComponentParameter(323, StringTable.bhg(-874728293), (object)StringTable.bhg(-874727952));
							__builder3.AddComponentParameter(324, StringTable.bhg(-874726905), (object)flagDropdown);
							__builder3.AddComponentParameter(325, StringTable.bhg(-874727523), (object)new System.Func<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>, Task>(DropdownChanged));
							__builder3.CloseComponent();
						}
						)));
						__builder2.CloseComponent();
					})
					, 326
					, new System.Action<Syncfusion.Blazor.Grids.SfGrid<ExpressionViewModel>>(grid => DataGrid = grid));
			// Closes the wrapper element opened before the grid call.
			__builder.CloseElement();
			// The detail view exists only while DetailMetaIds is non-null, so setting or clearing
			// DetailMetaIds is what shows or removes it on the next render.
			if (DetailMetaIds != null)
			{
				__builder.OpenComponent<Ixlalix.UI.Components.ViewItemDetail>(327);
				__builder.AddComponentParameter(328, StringTable.bhg(-874728092), (object)DetailMetaIds);
				// OnCloseItemDetail is wrapped as an EventCallback with this view as receiver, so
				// this view re-renders after the close handler runs.
				__builder.AddComponentParameter(329, StringTable.bhg(-874728102), (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this
																								, new System.Action(OnCloseItemDetail)
																								)
											);
				__builder.AddComponentParameter(330, StringTable.bhg(-874727585), (object)StringTable.bhg(-874723644));
				// ItemDetailsDialog is assigned only on renders where DetailMetaIds is non-null.
				__builder.AddComponentReferenceCapture(331, new System.Action<object>(__value => { ItemDetailsDialog = (ViewItemDetail)__value; }));
				__builder.CloseComponent();
			}

			// The decoder dialog is drawn on every non-loading render, with the current decoder
			// fields as its parameters. This keeps decoderDialog set once the grid has appeared.
			__builder.OpenComponent<Ixlalix.UI.Components.Dialogs.ExpressionDecoderDialog>(332);
			__builder.AddComponentParameter(333, StringTable.bhg(-874719805), (object)decoderClick                                     );
			__builder.AddComponentParameter(334, StringTable.bhg(-874719828), (object)decoderIdentifiers);
			__builder.AddComponentParameter(335, StringTable.bhg(-874723650), (object)decoderCheckResult);
			__builder.AddComponentParameter(336, StringTable.bhg(-874723671), (object)                         true
													);
			__builder.AddComponentParameter(337, StringTable.bhg(-874719843), (object)decoderScore                                     );
			__builder.AddComponentReferenceCapture(338, new System.Action<object>(__value => { decoderDialog = (ExpressionDecoderDialog)__value; }));
			__builder.CloseComponent();

			// The score table is also drawn on every non-loading render. Until a score cell is
			// clicked, scoreDetails and scoreFormula are both null.
			__builder.OpenComponent<Ixlalix.UI.Components.ExpressionComplexityScoreTable>(339);
			__builder.AddComponentParameter(340, StringTable.bhg(-874711329), (object)scoreDetails                                     );
			__builder.AddComponentParameter(341, StringTable.bhg(-874723683), (object)scoreFormula                                     );
			__builder.AddComponentReferenceCapture(342, new System.Action<object>(__value => { scoreTable = (ExpressionComplexityScoreTable)__value; }));
			__builder.CloseComponent();
		}
	}

	/// <summary>
	/// Makes a new state object for each call, holding the grid's filter context and this view, and
	/// returns that object's BuildFilter as the fragment. Each filter fragment therefore keeps its
	/// own context instead of reading shared fields.
	/// </summary>
	private RenderFragment LocationFilterTemplate(object context)
	{
		LocationCellState state = new LocationCellState();
		state.Owner = this;
		state.context = context;
		return new RenderFragment(state.BuildFilter);
	}

	/// <summary>
	/// Builds the location dropdown's events and field settings. Change events go to
	/// DropdownChangedEquals as an EventCallback bound to this view, so the view re-renders after
	/// each change. Its sequence numbers 75–80 fill a gap in BuildRenderTree.
	/// </summary>
	private void LocationFilterDropdownSettings(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(75);
		__builder.AddComponentParameter(76, StringTable.bhg(-874727523), (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create
			<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>
			((object)this, new System.Func
			<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>
			, Task>(DropdownChangedEquals)));
		__builder.CloseComponent();
		__builder.AddMarkupContent(77, StringTable.bhg(-874727537));
		__builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(78);
		// Both field-setting parameters receive the same keyed value. This is the value the label
		// column receives as its first parameter.
		__builder.AddComponentParameter(79, StringTable.bhg(-874726893), (object)StringTable.bhg(-874727435));
		__builder.AddComponentParameter(80, StringTable.bhg(-874727580), (object)StringTable.bhg(-874727435));
		__builder.CloseComponent();
	}

	/// <summary>
	/// Same pattern as LocationFilterTemplate: a fresh MasterMeasureCellState per call, carrying
	/// the given context and this view into BuildFilter.
	/// </summary>
	private RenderFragment MasterMeasureFilterTemplate(object context)
	{
		MasterMeasureCellState state = new MasterMeasureCellState();
		state.Owner = this;
		state.context = context;
		return new RenderFragment(state.BuildFilter);
	}

	/// <summary>
	/// Matches LocationFilterDropdownSettings except for its sequence numbers 146–151, which fill
	/// the gap between 139 and 152 in BuildRenderTree.
	/// </summary>
	private void MasterMeasureFilterDropdownSettings(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(146);
		__builder.AddComponentParameter(147, StringTable.bhg(-874727523), (object)Microsoft.AspNetCore.Components.EventCallback.Factory
			.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>
			((object)this, new System.Func<
				Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>, Task>(DropdownChangedEquals)));
		__builder.CloseComponent();
		__builder.AddMarkupContent(148, StringTable.bhg(-874727537));
		__builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(149);
		__builder.AddComponentParameter(150, StringTable.bhg(-874726893), (object)StringTable.bhg(-874727435));
		__builder.AddComponentParameter(151, StringTable.bhg(-874727580), (object)StringTable.bhg(-874727435));
		__builder.CloseComponent();
	}

	/// <summary>
	/// Same pattern again: a fresh ItemVisibilityCellState per call, carrying the given context and
	/// this view into BuildFilter.
	/// </summary>
	private RenderFragment ItemVisibilityFilterTemplate(object context)
	{
		ItemVisibilityCellState state = new ItemVisibilityCellState();
		state.Owner = this;
		state.context = context;
		return new RenderFragment(state.BuildFilter);
	}

	/// <summary>
	/// Matches the other two dropdown-settings helpers except for its sequence numbers 260–265,
	/// which fill the gap between 254 and 266 in BuildRenderTree.
	/// </summary>
	private void ItemVisibilityFilterDropdownSettings(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>(260);
		__builder.AddComponentParameter(261, StringTable.bhg(-874727523), (object)Microsoft.AspNetCore.Components.EventCallback.Factory
			.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>>
			((object)this, new System.Func<
				Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Ixlalix.UI.Components.DropdownItems.DropdownItem>, Task>(DropdownChangedEquals)));
		__builder.CloseComponent();
		__builder.AddMarkupContent(262, StringTable.bhg(-874727537));
		__builder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(263);
		__builder.AddComponentParameter(264, StringTable.bhg(-874726893), (object)StringTable.bhg(-874727435));
		__builder.AddComponentParameter(265, StringTable.bhg(-874727580), (object)StringTable.bhg(-874727435));
		__builder.CloseComponent();
	}

	private sealed partial class ItemVisibilityCellState
	{
		/// <summary>
		/// Filter context supplied by the grid. ItemVisibilityFilterTemplate sets it before
		/// returning the fragment.
		/// </summary>
		public object context;
		/// <summary>
		/// The view that created this state. It is set at the same time as context, so the state's
		/// render method can reach that view.
		/// </summary>
		public ExpressionsView Owner;
	}

	private sealed partial class LocationCellState
	{
		/// <summary>
		/// Filter context for the location filter, set by LocationFilterTemplate.
		/// </summary>
		public object context;
		/// <summary>
		/// The view that created this location state. It is set together with context.
		/// </summary>
		public ExpressionsView Owner;
	}

	private sealed partial class MasterMeasureCellState
	{
		/// <summary>
		/// Filter context for the master-measure filter, set by MasterMeasureFilterTemplate.
		/// </summary>
		public object context;
		/// <summary>
		/// The view that created this master-measure state. It is set together with context.
		/// </summary>
		public ExpressionsView Owner;
	}
}
