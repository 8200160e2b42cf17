/*
 * Maps dimension metadata to the full view model, the export view model and a mini view model.
 * Dimensions come from visualization objects or from the master library. Shared fields are filled
 * by the private ToViewBase or ToExportViewBase, and each public overload then adds fields
 * specific to its source type. The master-library overloads also fill an empty Def from DefList
 * and join Tags with ";".
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapDimensionExt
{
	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static DimensionViewModel ToView(this VizObjectDimensionMeta dim)
	{
		return ToViewBase(dim);
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExportDimensionViewModel ToExportView(this VizObjectDimensionMeta dim)
	{
		var view = ToExportViewBase(dim);
		// The display location is derived from the property path rather than stored on the
		// dimension.
		view.PropertyLocation = Shared.Mapping.MetaPropertyLocationMap.DimensionDisplayName(dim.PropertyPath);

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static DimensionViewModel ToView(this MasterDimensionMeta dim)
	{
		var view = ToViewBase(dim);
		view.Description = dim.Description;
		view.Title = dim.Title;
		// Def from the base copy takes precedence. DefList is only rendered through GetDefAsString
		// when Def is null or empty and the list has entries.
		if (string.IsNullOrEmpty(view.Def) && dim.DefList.Any())
		{
			view.Def = dim.GetDefAsString();
		}
		// Tags ["a", "b"] become "a;b", and null tags become an empty string.
		view.Tags = string.Join(";", dim?.Tags ?? []);
		view.InMasterLibrary = true;

		return view;
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static ExportDimensionViewModel ToExportView(this MasterDimensionMeta dim)
	{
		var view = ToExportViewBase(dim);
		view.Description = dim.Description;
		view.HasDuplicate = dim.HasDuplicate;
		view.HasDuplicateDef = dim.HasDuplicateDef;
		view.HasDuplicateLabel = dim.HasDuplicateLabel;
		// A library item has no single owning object, so the object id and property path copied by
		// the base are blanked for export.
		view.ObjectId = string.Empty;
		view.PropertyPath = string.Empty;
		view.Tags = string.Join(";", dim?.Tags ?? []);
		view.Grouping = dim.Grouping;
		if (string.IsNullOrEmpty(view.Def) && dim.DefList.Any())
		{
			view.Def = dim.GetDefAsString();
		}
		view.Tags = string.Join(";", dim?.Tags ?? []);

		return view;
	}

    /// <summary>
    /// A dimension counts as a master dimension when its LibraryId is non-null and non-empty; an
    /// empty string gives false.
    /// </summary>
    public static DimensionMiniViewModel ToDimensionViewMini(this VizObjectDimensionMeta meta)
    {
        return new DimensionMiniViewModel
        {
			Label = meta.Label,
			Def = meta.Def,
			Cardinal = meta.Cardinal,
			IsMasterDimension = meta.LibraryId != null && meta.LibraryId.Length > 0,
            DimensionType = meta.DimensionType
        };
    }

	/// <summary>
	/// Starts from the generic ToViewBase on the meta object and then overwrites the
	/// dimension-specific fields.
	/// </summary>
	private static DimensionViewModel ToViewBase(DimensionMetaBase dim)
	{
		var view = dim.ToViewBase<DimensionViewModel>();
		view.Cardinal = dim.Cardinal;
		view.CheckResult = dim.CheckResult;
		view.Def = dim.Def;
		view.DimensionType = dim.DimensionType;
		view.Error = dim.Error;
		// Fields named "Year" and "Month" give "Year;Month", and null Fields gives an empty
		// string.
		view.Fieldname = dim.Fields == null ? string.Empty : string.Join(";", dim.Fields.Select(field => field.Name));
		view.FullPropertyPath = dim.FullPropertyPath;
		view.Grouping = dim.Grouping;
		view.IsMasterDimension = dim.LibraryId != null && dim.LibraryId.Length > 0;
		view.Label = dim.Label;
		view.LibraryId = dim.LibraryId;
		view.ObjectId = dim.ObjectId;
		view.UseCount = dim.UseCount;
		view.PropertyIsDisabled = dim.PropertyIsDisabled;
		view.PropertyPath = dim.PropertyPath;
		view.SheetId = dim.SheetId;

		return view;
	}

	/// <summary>
	/// Builds a fresh export model instead of reusing the view base, so only the listed fields are
	/// set. MetaId's Id is written as text.
	/// </summary>
	private static ExportDimensionViewModel ToExportViewBase(DimensionMetaBase dim)
	{
		return new ExportDimensionViewModel()
			{
				CheckResult = dim.CheckResult,
				Def = dim.Def,
				DimensionType = dim.DimensionType,
				Fieldname = dim.Fields == null ? string.Empty : string.Join(";", dim.Fields.Select(field => field.Name)),
				Label = dim.Label,
				LibraryId = dim.LibraryId,
				MetaId = dim.MetaId.Id.ToString(),
				ObjectId = dim.ObjectId,
				PropertyPath = dim.PropertyPath,
				UseCount = dim.UseCount,
			};

	}
}
