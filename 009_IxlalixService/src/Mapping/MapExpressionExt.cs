using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

/// <summary>
/// Maps expression and measure meta objects into screen, export and mini view models.
/// </summary>
public static class MapExpressionExt
{
	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExpressionViewModel ToView(this VizObjectExpressionMeta expr)
    {
		var view = ToViewBase(expr);

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExportExpressionViewModel ToExportView(this VizObjectExpressionMeta expr)
	{
		var view = ToExportViewBase(expr);

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExpressionViewModel ToView(this MasterMeasureMeta expr)
    {
		var view = ToViewBase(expr);
		// Tags are joined with ";". Unlike the dimension mapping, there is no null fallback here.
		view.Tags = string.Join(";", expr.Tags);
		view.Description = expr.Description;
		view.InMasterLibrary = true;

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExportExpressionViewModel ToExportView(this MasterMeasureMeta expr)
	{
		var view = ToExportViewBase(expr);
		view.Description = expr.Description;
		view.Tags = string.Join(";", expr.Tags);

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExpressionViewModel ToView(this SheetExpressionMeta expr)
    {
		var view = ToViewBase(expr);

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExportExpressionViewModel ToExportView(this SheetExpressionMeta expr)
	{
		var view = ToExportViewBase(expr);

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExpressionViewModel ToView(this ExpressionMetaBase expr)
	{
		var view = ToViewBase(expr);

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExportExpressionViewModel ToExportView(this ExpressionMetaBase expr)
	{
		var view = ToExportViewBase(expr);

		return view;
	}

    /// <summary>
    /// Returns a ViewModel representing the passed in Meta object.
    /// </summary>
    public static ExpressionMiniViewModel ToExpressionViewMini(this VizObjectExpressionMeta meta)
    {
        return new ExpressionMiniViewModel
        {
            Label = meta.Label,
            Def = meta.Def,
            PropertyLocation = Shared.Mapping.MetaPropertyLocationMap.ExpressionDisplayName(meta.PropertyPath),
            IsMasterMeasure = meta.LibraryId != null && meta.LibraryId.Length > 0
        };
    }

	private static ExpressionViewModel ToViewBase(ExpressionMetaBase expr)
	{
		var view = expr.ToViewBase<ExpressionViewModel>();
		view.CanUseMasterItem = expr.CanUseMasterItem;
		view.CheckResult = expr.CheckResult;
        view.ComplexityScoreDetails = expr.ComplexityScoreDetails.ToView();
        // Trailing whitespace is trimmed from both definitions for display. The export keeps them
        // untrimmed.
        view.Def = expr.Def.TrimEnd();
		view.DefColored = expr.DefColored;
		view.DefExpanded = expr.DefExpanded.TrimEnd();
		view.DefExpandedColored = expr.DefExpandedColored;
		view.Error = expr.Error;
		// Identifiers are de-duplicated. Value equality therefore depends on how the view model
		// compares.
		view.ExpressionIdentifiers = expr.ExpressionIdentifiers.ToView().Distinct().ToList();
		// Names are sorted for display. For example, fields "B" and "A" give "A;B". The export
		// keeps the source order.
		view.FieldNames = string.Join(";", expr.Fields.Select(x => x.Name).OrderBy(x => x));
		view.FunctionNames = string.Join(";", expr.Functions.Select(x => x.Name).OrderBy(x => x));
		view.Hash = expr.Hash;
		view.LibraryId = expr.LibraryId;
		view.Label = expr.Label;
		// Without a matching measure, both its label and its library id become empty strings.
		view.MatchingMeasure = expr.MatchingMeasure?.Label ?? string.Empty;
		view.MatchingMeasureLibraryId = expr.MatchingMeasure?.LibraryId ?? string.Empty;
		view.MeasureNames = string.Join(";", expr.Measures.Select(x => x.Label).OrderBy(x => x));
		view.NonSetTableCount = expr.NonSetTableCount;
		view.ObjectId = expr.ObjectId;
		// Both parsing strategies are combined into one value, as "definition / expanded".
		view.ParsingStrategy = $"{expr.ParsedElements.DefParsingStrategy} / {expr.ParsedElements.ExpandedDefParsingStrategy}";
		view.FullPropertyPath = expr.FullPropertyPath;
		view.PropertyPath = expr.PropertyPath;
		view.PropertyIsDisabled = expr.PropertyIsDisabled;
		view.PropertyLocation = expr.PropertyLocation;
		view.SheetId = expr.SheetId;
		view.TwinCount = expr.TwinCount;
		view.UseCount = expr.UseCount;
		view.VariableNames = string.Join(";", expr.Variables.Select(x => x.Name).OrderBy(x => x));

		return view;
	}

	private static ExportExpressionViewModel ToExportViewBase(ExpressionMetaBase expr)
	{
		return new ExportExpressionViewModel()
			{
				CheckResult = expr.CheckResult,
				Def = expr.Def,
				DefExpanded = expr.DefExpanded,
				Error = expr.Error,
				FieldNames = string.Join(";", expr.Fields.Select(x => x.Name)),
				FunctionNames = string.Join(";", expr.Functions.Select(x => x.Name)),
				Hash = expr.Hash,
				Label = expr.Label,
				LibraryId = expr.LibraryId,
				MatchingMeasure = expr.MatchingMeasure?.ToString() ?? string.Empty,
				MeasureNames = string.Join(";", expr.Measures.Select(x => x.Label)),
				MetaId = expr.MetaId.Id.ToString(),
				NonSetTableCount = expr.NonSetTableCount,
				ObjectId = expr.ObjectId,
				PropertyLocation = expr.PropertyLocation,
				PropertyPath = expr.PropertyPath,
				SheetId = expr.SheetId,
				UseCount = expr.UseCount,
				VariableNames = string.Join(";", expr.Variables.Select(x => x.Name)),
			};
	}
}
