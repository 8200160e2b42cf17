#pragma warning disable 1591
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace Ixlalix.UI.Resources
{
	public partial class SfResources
	{
		public static string Gantt_ResourceID => ResourceManager.GetString("Gantt_ResourceID", resourceCulture);

		public static string Gantt_ResourceName => ResourceManager.GetString("Gantt_ResourceName", resourceCulture);

		public static string Gantt_RightTaskLabel => ResourceManager.GetString("Gantt_RightTaskLabel", resourceCulture);

		public static string Gantt_Save => ResourceManager.GetString("Gantt_Save", resourceCulture);

		public static string Gantt_SaveButton => ResourceManager.GetString("Gantt_SaveButton", resourceCulture);

		public static string Gantt_Search => ResourceManager.GetString("Gantt_Search", resourceCulture);

		public static string Gantt_Segment => ResourceManager.GetString("Gantt_Segment", resourceCulture);

		public static string Gantt_SF => ResourceManager.GetString("Gantt_SF", resourceCulture);

		public static string Gantt_SortAscending => ResourceManager.GetString("Gantt_SortAscending", resourceCulture);

		public static string Gantt_SortDescending => ResourceManager.GetString("Gantt_SortDescending", resourceCulture);

		public static string Gantt_SplitTask => ResourceManager.GetString("Gantt_SplitTask", resourceCulture);

		public static string Gantt_SS => ResourceManager.GetString("Gantt_SS", resourceCulture);

		public static string Gantt_Start => ResourceManager.GetString("Gantt_Start", resourceCulture);

		public static string Gantt_StartDate => ResourceManager.GetString("Gantt_StartDate", resourceCulture);

		public static string Gantt_SubTaskEndDate => ResourceManager.GetString("Gantt_SubTaskEndDate", resourceCulture);

		public static string Gantt_SubTaskStartDate => ResourceManager.GetString("Gantt_SubTaskStartDate", resourceCulture);

		public static string Gantt_Task => ResourceManager.GetString("Gantt_Task", resourceCulture);

		public static string Gantt_TaskAfterPredecessor_FF => ResourceManager.GetString("Gantt_TaskAfterPredecessor_FF", resourceCulture);

		public static string Gantt_TaskAfterPredecessor_FS => ResourceManager.GetString("Gantt_TaskAfterPredecessor_FS", resourceCulture);

		public static string Gantt_TaskAfterPredecessor_SF => ResourceManager.GetString("Gantt_TaskAfterPredecessor_SF", resourceCulture);

		public static string Gantt_TaskAfterPredecessor_SS => ResourceManager.GetString("Gantt_TaskAfterPredecessor_SS", resourceCulture);

		public static string Gantt_TaskBeforePredecessor_FF => ResourceManager.GetString("Gantt_TaskBeforePredecessor_FF", resourceCulture);

		public static string Gantt_TaskBeforePredecessor_FS => ResourceManager.GetString("Gantt_TaskBeforePredecessor_FS", resourceCulture);

		public static string Gantt_TaskBeforePredecessor_SF => ResourceManager.GetString("Gantt_TaskBeforePredecessor_SF", resourceCulture);

		public static string Gantt_TaskBeforePredecessor_SS => ResourceManager.GetString("Gantt_TaskBeforePredecessor_SS", resourceCulture);

		public static string Gantt_TaskInformation => ResourceManager.GetString("Gantt_TaskInformation", resourceCulture);

		public static string Gantt_TaskLink => ResourceManager.GetString("Gantt_TaskLink", resourceCulture);

		public static string Gantt_TaskMode => ResourceManager.GetString("Gantt_TaskMode", resourceCulture);

		public static string Gantt_TaskMode_Auto => ResourceManager.GetString("Gantt_TaskMode_Auto", resourceCulture);

		public static string Gantt_TaskMode_Manual => ResourceManager.GetString("Gantt_TaskMode_Manual", resourceCulture);

		public static string Gantt_Tasks => ResourceManager.GetString("Gantt_Tasks", resourceCulture);

		public static string Gantt_TaskType => ResourceManager.GetString("Gantt_TaskType", resourceCulture);

		public static string Gantt_TimelineCell => ResourceManager.GetString("Gantt_TimelineCell", resourceCulture);

		public static string Gantt_To => ResourceManager.GetString("Gantt_To", resourceCulture);

		public static string Gantt_ToMilestone => ResourceManager.GetString("Gantt_ToMilestone", resourceCulture);

		public static string Gantt_ToTask => ResourceManager.GetString("Gantt_ToTask", resourceCulture);

		public static string Gantt_Touch_DialogTextOnClickingConnectorPoint => ResourceManager.GetString("Gantt_Touch_DialogTextOnClickingConnectorPoint", resourceCulture);

		public static string Gantt_Touch_DialogTextOnSelectingTaskbar => ResourceManager.GetString("Gantt_Touch_DialogTextOnSelectingTaskbar", resourceCulture);

		public static string Gantt_Touch_LeftButton => ResourceManager.GetString("Gantt_Touch_LeftButton", resourceCulture);

		public static string Gantt_Touch_RightButton => ResourceManager.GetString("Gantt_Touch_RightButton", resourceCulture);

		public static string Gantt_Type => ResourceManager.GetString("Gantt_Type", resourceCulture);

		public static string Gantt_UnassignedTasks => ResourceManager.GetString("Gantt_UnassignedTasks", resourceCulture);

		public static string Gantt_Update => ResourceManager.GetString("Gantt_Update", resourceCulture);

		public static string Gantt_WbsCode => ResourceManager.GetString("Gantt_WbsCode", resourceCulture);

		public static string Gantt_WbsPredecessor => ResourceManager.GetString("Gantt_WbsPredecessor", resourceCulture);

		public static string Gantt_Work => ResourceManager.GetString("Gantt_Work", resourceCulture);

		public static string Gantt_WriteNotes => ResourceManager.GetString("Gantt_WriteNotes", resourceCulture);

		public static string Gantt_ZoomIn => ResourceManager.GetString("Gantt_ZoomIn", resourceCulture);

		public static string Gantt_ZoomOut => ResourceManager.GetString("Gantt_ZoomOut", resourceCulture);

		public static string Gantt_ZoomToFit => ResourceManager.GetString("Gantt_ZoomToFit", resourceCulture);

		public static string Grid_Add => ResourceManager.GetString("Grid_Add", resourceCulture);

		public static string Grid_AddCurrentSelection => ResourceManager.GetString("Grid_AddCurrentSelection", resourceCulture);

		public static string Grid_AddFormTitle => ResourceManager.GetString("Grid_AddFormTitle", resourceCulture);

		public static string Grid_AND => ResourceManager.GetString("Grid_AND", resourceCulture);

		public static string Grid_Ascending => ResourceManager.GetString("Grid_Ascending", resourceCulture);

		public static string Grid_AutoFit => ResourceManager.GetString("Grid_AutoFit", resourceCulture);

		public static string Grid_AutoFitAll => ResourceManager.GetString("Grid_AutoFitAll", resourceCulture);

		public static string Grid_Back => ResourceManager.GetString("Grid_Back", resourceCulture);

		public static string Grid_BatchSaveConfirm => ResourceManager.GetString("Grid_BatchSaveConfirm", resourceCulture);

		public static string Grid_BatchSaveLostChanges => ResourceManager.GetString("Grid_BatchSaveLostChanges", resourceCulture);

		public static string Grid_Between => ResourceManager.GetString("Grid_Between", resourceCulture);

		public static string Grid_Blanks => ResourceManager.GetString("Grid_Blanks", resourceCulture);

		public static string Grid_Cancel => ResourceManager.GetString("Grid_Cancel", resourceCulture);

		public static string Grid_CancelButton => ResourceManager.GetString("Grid_CancelButton", resourceCulture);

		public static string Grid_CancelEdit => ResourceManager.GetString("Grid_CancelEdit", resourceCulture);

		public static string Grid_ChooseColumns => ResourceManager.GetString("Grid_ChooseColumns", resourceCulture);

		public static string Grid_ChooseDate => ResourceManager.GetString("Grid_ChooseDate", resourceCulture);

		public static string Grid_ChooseTime => ResourceManager.GetString("Grid_ChooseTime", resourceCulture);

		public static string Grid_ClearButton => ResourceManager.GetString("Grid_ClearButton", resourceCulture);

		public static string Grid_ClearFilter => ResourceManager.GetString("Grid_ClearFilter", resourceCulture);

		public static string Grid_Close => ResourceManager.GetString("Grid_Close", resourceCulture);

		public static string Grid_Columnchooser => ResourceManager.GetString("Grid_Columnchooser", resourceCulture);

		public static string Grid_ColumnHeaderARIA => ResourceManager.GetString("Grid_ColumnHeaderARIA", resourceCulture);

		public static string Grid_ColumnHeaderUndefinedARIA => ResourceManager.GetString("Grid_ColumnHeaderUndefinedARIA", resourceCulture);

		public static string Grid_ColumnMenu => ResourceManager.GetString("Grid_ColumnMenu", resourceCulture);

		public static string Grid_ColumnMenuDescription => ResourceManager.GetString("Grid_ColumnMenuDescription", resourceCulture);

		public static string Grid_ColumnMenuIconARIA => ResourceManager.GetString("Grid_ColumnMenuIconARIA", resourceCulture);

		public static string Grid_ConfirmDelete => ResourceManager.GetString("Grid_ConfirmDelete", resourceCulture);

		public static string Grid_Contains => ResourceManager.GetString("Grid_Contains", resourceCulture);

		public static string Grid_Copy => ResourceManager.GetString("Grid_Copy", resourceCulture);

		public static string Grid_Csvexport => ResourceManager.GetString("Grid_Csvexport", resourceCulture);

		public static string Grid_CustomFilter => ResourceManager.GetString("Grid_CustomFilter", resourceCulture);

		public static string Grid_CustomFilterDatePlaceHolder => ResourceManager.GetString("Grid_CustomFilterDatePlaceHolder", resourceCulture);

		public static string Grid_CustomFilterPlaceHolder => ResourceManager.GetString("Grid_CustomFilterPlaceHolder", resourceCulture);

		public static string Grid_DateFilter => ResourceManager.GetString("Grid_DateFilter", resourceCulture);

		public static string Grid_DateTimeFilter => ResourceManager.GetString("Grid_DateTimeFilter", resourceCulture);

		public static string Grid_Delete => ResourceManager.GetString("Grid_Delete", resourceCulture);

		public static string Grid_DeleteOperationAlert => ResourceManager.GetString("Grid_DeleteOperationAlert", resourceCulture);

		public static string Grid_DeleteRecord => ResourceManager.GetString("Grid_DeleteRecord", resourceCulture);

		public static string Grid_Descending => ResourceManager.GetString("Grid_Descending", resourceCulture);

		public static string Grid_DoesNotContain => ResourceManager.GetString("Grid_DoesNotContain", resourceCulture);

		public static string Grid_DoesNotEndWith => ResourceManager.GetString("Grid_DoesNotEndWith", resourceCulture);

		public static string Grid_DoesNotStartWith => ResourceManager.GetString("Grid_DoesNotStartWith", resourceCulture);

		public static string Grid_Edit => ResourceManager.GetString("Grid_Edit", resourceCulture);

		public static string Grid_EditFormTitle => ResourceManager.GetString("Grid_EditFormTitle", resourceCulture);

		public static string Grid_EditOperationAlert => ResourceManager.GetString("Grid_EditOperationAlert", resourceCulture);

		public static string Grid_EditRecord => ResourceManager.GetString("Grid_EditRecord", resourceCulture);

		public static string Grid_EmptyDataSourceError => ResourceManager.GetString("Grid_EmptyDataSourceError", resourceCulture);

		public static string Grid_EmptyRecord => ResourceManager.GetString("Grid_EmptyRecord", resourceCulture);

		public static string Grid_EndsWith => ResourceManager.GetString("Grid_EndsWith", resourceCulture);

		public static string Grid_EnterValue => ResourceManager.GetString("Grid_EnterValue", resourceCulture);

		public static string Grid_Equal => ResourceManager.GetString("Grid_Equal", resourceCulture);

		public static string Grid_Excelexport => ResourceManager.GetString("Grid_Excelexport", resourceCulture);

		public static string Grid_Export => ResourceManager.GetString("Grid_Export", resourceCulture);

		public static string Grid_False => ResourceManager.GetString("Grid_False", resourceCulture);

		public static string Grid_FilterbarTitle => ResourceManager.GetString("Grid_FilterbarTitle", resourceCulture);

		public static string Grid_FilterButton => ResourceManager.GetString("Grid_FilterButton", resourceCulture);

		public static string Grid_FilterCheckboxARIA => ResourceManager.GetString("Grid_FilterCheckboxARIA", resourceCulture);

		public static string Grid_FilterDescription => ResourceManager.GetString("Grid_FilterDescription", resourceCulture);

		public static string Grid_FilterFalse => ResourceManager.GetString("Grid_FilterFalse", resourceCulture);

		public static string Grid_FilterMenu => ResourceManager.GetString("Grid_FilterMenu", resourceCulture);

		public static string Grid_FilterMenuIconARIA => ResourceManager.GetString("Grid_FilterMenuIconARIA", resourceCulture);

		public static string Grid_FilterOperator => ResourceManager.GetString("Grid_FilterOperator", resourceCulture);

		public static string Grid_FilterTrue => ResourceManager.GetString("Grid_FilterTrue", resourceCulture);

		public static string Grid_FilterValue => ResourceManager.GetString("Grid_FilterValue", resourceCulture);

		public static string Grid_FirstPage => ResourceManager.GetString("Grid_FirstPage", resourceCulture);

		public static string Grid_GreaterThan => ResourceManager.GetString("Grid_GreaterThan", resourceCulture);

		public static string Grid_GreaterThanOrEqual => ResourceManager.GetString("Grid_GreaterThanOrEqual", resourceCulture);

		public static string Grid_Group => ResourceManager.GetString("Grid_Group", resourceCulture);

		public static string Grid_GroupButtonARIA => ResourceManager.GetString("Grid_GroupButtonARIA", resourceCulture);

		public static string Grid_GroupCaption => ResourceManager.GetString("Grid_GroupCaption", resourceCulture);

		public static string Grid_GroupDescription => ResourceManager.GetString("Grid_GroupDescription", resourceCulture);

		public static string Grid_GroupDisable => ResourceManager.GetString("Grid_GroupDisable", resourceCulture);

		public static string Grid_GroupDropArea => ResourceManager.GetString("Grid_GroupDropArea", resourceCulture);

		public static string Grid_GroupedSortIcon => ResourceManager.GetString("Grid_GroupedSortIcon", resourceCulture);

		public static string Grid_HeaderSelectionCheckBoxARIA => ResourceManager.GetString("Grid_HeaderSelectionCheckBoxARIA", resourceCulture);

		public static string Grid_InvalidFilterMessage => ResourceManager.GetString("Grid_InvalidFilterMessage", resourceCulture);

		public static string Grid_IsEmpty => ResourceManager.GetString("Grid_IsEmpty", resourceCulture);

		public static string Grid_IsNotEmpty => ResourceManager.GetString("Grid_IsNotEmpty", resourceCulture);

		public static string Grid_IsNotNull => ResourceManager.GetString("Grid_IsNotNull", resourceCulture);

		public static string Grid_IsNull => ResourceManager.GetString("Grid_IsNull", resourceCulture);

		public static string Grid_Item => ResourceManager.GetString("Grid_Item", resourceCulture);

		public static string Grid_Items => ResourceManager.GetString("Grid_Items", resourceCulture);

		public static string Grid_LastPage => ResourceManager.GetString("Grid_LastPage", resourceCulture);

		public static string Grid_LessThan => ResourceManager.GetString("Grid_LessThan", resourceCulture);

		public static string Grid_LessThanOrEqual => ResourceManager.GetString("Grid_LessThanOrEqual", resourceCulture);

		public static string Grid_Like => ResourceManager.GetString("Grid_Like", resourceCulture);

		public static string Grid_MatchCase => ResourceManager.GetString("Grid_MatchCase", resourceCulture);

		public static string Grid_Matchs => ResourceManager.GetString("Grid_Matchs", resourceCulture);

		public static string Grid_NextPage => ResourceManager.GetString("Grid_NextPage", resourceCulture);

		public static string Grid_None => ResourceManager.GetString("Grid_None", resourceCulture);

		public static string Grid_NoResult => ResourceManager.GetString("Grid_NoResult", resourceCulture);

		public static string Grid_NotEqual => ResourceManager.GetString("Grid_NotEqual", resourceCulture);

		public static string Grid_NumberFilter => ResourceManager.GetString("Grid_NumberFilter", resourceCulture);

		public static string Grid_OKButton => ResourceManager.GetString("Grid_OKButton", resourceCulture);

		public static string Grid_OR => ResourceManager.GetString("Grid_OR", resourceCulture);

		public static string Grid_Pdfexport => ResourceManager.GetString("Grid_Pdfexport", resourceCulture);

		public static string Grid_PreviousPage => ResourceManager.GetString("Grid_PreviousPage", resourceCulture);

		public static string Grid_Print => ResourceManager.GetString("Grid_Print", resourceCulture);

		public static string Grid_RowSelectionCheckBoxARIA => ResourceManager.GetString("Grid_RowSelectionCheckBoxARIA", resourceCulture);

		public static string Grid_Save => ResourceManager.GetString("Grid_Save", resourceCulture);

		public static string Grid_SaveButton => ResourceManager.GetString("Grid_SaveButton", resourceCulture);

		public static string Grid_Search => ResourceManager.GetString("Grid_Search", resourceCulture);

		public static string Grid_SearchColumns => ResourceManager.GetString("Grid_SearchColumns", resourceCulture);

		public static string Grid_SelectAll => ResourceManager.GetString("Grid_SelectAll", resourceCulture);

		public static string Grid_SelectRowARIA => ResourceManager.GetString("Grid_SelectRowARIA", resourceCulture);

		public static string Grid_ShowRowsWhere => ResourceManager.GetString("Grid_ShowRowsWhere", resourceCulture);

		public static string Grid_Sort => ResourceManager.GetString("Grid_Sort", resourceCulture);

		public static string Grid_SortAscending => ResourceManager.GetString("Grid_SortAscending", resourceCulture);

		public static string Grid_SortDescending => ResourceManager.GetString("Grid_SortDescending", resourceCulture);

		public static string Grid_SortDescription => ResourceManager.GetString("Grid_SortDescription", resourceCulture);

		public static string Grid_SortedAscending => ResourceManager.GetString("Grid_SortedAscending", resourceCulture);

		public static string Grid_SortedDescending => ResourceManager.GetString("Grid_SortedDescending", resourceCulture);

		public static string Grid_StartsWith => ResourceManager.GetString("Grid_StartsWith", resourceCulture);

		public static string Grid_TemplateColumnARIA => ResourceManager.GetString("Grid_TemplateColumnARIA", resourceCulture);

		public static string Grid_TextFilter => ResourceManager.GetString("Grid_TextFilter", resourceCulture);

		public static string Grid_TimeFilter => ResourceManager.GetString("Grid_TimeFilter", resourceCulture);

		public static string Grid_True => ResourceManager.GetString("Grid_True", resourceCulture);

		public static string Grid_Ungroup => ResourceManager.GetString("Grid_Ungroup", resourceCulture);

		public static string Grid_UnGroupButton => ResourceManager.GetString("Grid_UnGroupButton", resourceCulture);

		public static string Grid_UnGroupButtonARIA => ResourceManager.GetString("Grid_UnGroupButtonARIA", resourceCulture);

		public static string Grid_Update => ResourceManager.GetString("Grid_Update", resourceCulture);

		public static string Grid_Wordexport => ResourceManager.GetString("Grid_Wordexport", resourceCulture);

		public static string ImageEditor_Annotation => ResourceManager.GetString("ImageEditor_Annotation", resourceCulture);

		public static string ImageEditor_AnnotationEllipseText => ResourceManager.GetString("ImageEditor_AnnotationEllipseText", resourceCulture);

		public static string ImageEditor_AnnotationLineText => ResourceManager.GetString("ImageEditor_AnnotationLineText", resourceCulture);

		public static string ImageEditor_AnnotationPathText => ResourceManager.GetString("ImageEditor_AnnotationPathText", resourceCulture);

		public static string ImageEditor_AnnotationPenText => ResourceManager.GetString("ImageEditor_AnnotationPenText", resourceCulture);

		public static string ImageEditor_AnnotationRectangleText => ResourceManager.GetString("ImageEditor_AnnotationRectangleText", resourceCulture);

		public static string ImageEditor_AnnotationText => ResourceManager.GetString("ImageEditor_AnnotationText", resourceCulture);

		public static string ImageEditor_AnnotationTooltip => ResourceManager.GetString("ImageEditor_AnnotationTooltip", resourceCulture);

		public static string ImageEditor_Arrow => ResourceManager.GetString("ImageEditor_Arrow", resourceCulture);

		public static string ImageEditor_ArrowBar => ResourceManager.GetString("ImageEditor_ArrowBar", resourceCulture);

		public static string ImageEditor_ArrowCircle => ResourceManager.GetString("ImageEditor_ArrowCircle", resourceCulture);

		public static string ImageEditor_ArrowCircleSolid => ResourceManager.GetString("ImageEditor_ArrowCircleSolid", resourceCulture);

		public static string ImageEditor_ArrowEnd => ResourceManager.GetString("ImageEditor_ArrowEnd", resourceCulture);

		public static string ImageEditor_ArrowEndContent => ResourceManager.GetString("ImageEditor_ArrowEndContent", resourceCulture);

		public static string ImageEditor_ArrowNone => ResourceManager.GetString("ImageEditor_ArrowNone", resourceCulture);

		public static string ImageEditor_ArrowSolid => ResourceManager.GetString("ImageEditor_ArrowSolid", resourceCulture);

		public static string ImageEditor_ArrowSquare => ResourceManager.GetString("ImageEditor_ArrowSquare", resourceCulture);

		public static string ImageEditor_ArrowSquareSolid => ResourceManager.GetString("ImageEditor_ArrowSquareSolid", resourceCulture);

		public static string ImageEditor_ArrowStart => ResourceManager.GetString("ImageEditor_ArrowStart", resourceCulture);

		public static string ImageEditor_ArrowStartContent => ResourceManager.GetString("ImageEditor_ArrowStartContent", resourceCulture);

		public static string ImageEditor_Aspect_Tooltip => ResourceManager.GetString("ImageEditor_Aspect_Tooltip", resourceCulture);

		public static string ImageEditor_BlurTooltip => ResourceManager.GetString("ImageEditor_BlurTooltip", resourceCulture);

		public static string ImageEditor_BrightnessTooltip => ResourceManager.GetString("ImageEditor_BrightnessTooltip", resourceCulture);

		public static string ImageEditor_BringForward => ResourceManager.GetString("ImageEditor_BringForward", resourceCulture);

		public static string ImageEditor_BringToFront => ResourceManager.GetString("ImageEditor_BringToFront", resourceCulture);

		public static string ImageEditor_BrowseText => ResourceManager.GetString("ImageEditor_BrowseText", resourceCulture);

		public static string ImageEditor_CancelBtnTooltip => ResourceManager.GetString("ImageEditor_CancelBtnTooltip", resourceCulture);

		public static string ImageEditor_CloneBtnTooltip => ResourceManager.GetString("ImageEditor_CloneBtnTooltip", resourceCulture);

		public static string ImageEditor_ContrastTooltip => ResourceManager.GetString("ImageEditor_ContrastTooltip", resourceCulture);

		public static string ImageEditor_CropCircleText => ResourceManager.GetString("ImageEditor_CropCircleText", resourceCulture);

		public static string ImageEditor_CropCustomText => ResourceManager.GetString("ImageEditor_CropCustomText", resourceCulture);

		public static string ImageEditor_CropSelectionTooltip => ResourceManager.GetString("ImageEditor_CropSelectionTooltip", resourceCulture);

		public static string ImageEditor_CropSquareText => ResourceManager.GetString("ImageEditor_CropSquareText", resourceCulture);

		public static string ImageEditor_CropTooltip => ResourceManager.GetString("ImageEditor_CropTooltip", resourceCulture);

		public static string ImageEditor_DeleteBtnTooltip => ResourceManager.GetString("ImageEditor_DeleteBtnTooltip", resourceCulture);

		public static string ImageEditor_DialogContent => ResourceManager.GetString("ImageEditor_DialogContent", resourceCulture);

		public static string ImageEditor_DialogHeaderContent => ResourceManager.GetString("ImageEditor_DialogHeaderContent", resourceCulture);

		public static string ImageEditor_DialogNoContent => ResourceManager.GetString("ImageEditor_DialogNoContent", resourceCulture);

		public static string ImageEditor_DialogYesContent => ResourceManager.GetString("ImageEditor_DialogYesContent", resourceCulture);

		public static string ImageEditor_DragText => ResourceManager.GetString("ImageEditor_DragText", resourceCulture);

		public static string ImageEditor_DropText => ResourceManager.GetString("ImageEditor_DropText", resourceCulture);

		public static string ImageEditor_EditTextBtnTooltip => ResourceManager.GetString("ImageEditor_EditTextBtnTooltip", resourceCulture);

		public static string ImageEditor_ExposureTooltip => ResourceManager.GetString("ImageEditor_ExposureTooltip", resourceCulture);

		public static string ImageEditor_FillColorTooltip => ResourceManager.GetString("ImageEditor_FillColorTooltip", resourceCulture);

		public static string ImageEditor_FilterChromeTooltip => ResourceManager.GetString("ImageEditor_FilterChromeTooltip", resourceCulture);

		public static string ImageEditor_FilterColdTooltip => ResourceManager.GetString("ImageEditor_FilterColdTooltip", resourceCulture);

		public static string ImageEditor_FilterDefaultTooltip => ResourceManager.GetString("ImageEditor_FilterDefaultTooltip", resourceCulture);

		public static string ImageEditor_FilterGrayscaleTooltip => ResourceManager.GetString("ImageEditor_FilterGrayscaleTooltip", resourceCulture);

		public static string ImageEditor_FilterInvertTooltip => ResourceManager.GetString("ImageEditor_FilterInvertTooltip", resourceCulture);

		public static string ImageEditor_FilterSepiaTooltip => ResourceManager.GetString("ImageEditor_FilterSepiaTooltip", resourceCulture);

		public static string ImageEditor_FilterTooltip => ResourceManager.GetString("ImageEditor_FilterTooltip", resourceCulture);

		public static string ImageEditor_FilterWarmTooltip => ResourceManager.GetString("ImageEditor_FilterWarmTooltip", resourceCulture);

		public static string ImageEditor_FinetuneTooltip => ResourceManager.GetString("ImageEditor_FinetuneTooltip", resourceCulture);

		public static string ImageEditor_FontColorTooltip => ResourceManager.GetString("ImageEditor_FontColorTooltip", resourceCulture);

		public static string ImageEditor_FontFamilyTooltip => ResourceManager.GetString("ImageEditor_FontFamilyTooltip", resourceCulture);

		public static string ImageEditor_FontSizeTooltip => ResourceManager.GetString("ImageEditor_FontSizeTooltip", resourceCulture);

		public static string ImageEditor_FontStyleBoldText => ResourceManager.GetString("ImageEditor_FontStyleBoldText", resourceCulture);

		public static string ImageEditor_FontStyleItalicText => ResourceManager.GetString("ImageEditor_FontStyleItalicText", resourceCulture);
	}
}
#pragma warning restore 1591
