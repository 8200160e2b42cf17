/*
 * Maps a TableFieldMeta to a display view, which MapTableExt uses for each field of a table, or to
 * an export view; both render KeyType as text with ToString.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapTableFieldExt
{
    /// <summary>
    /// Copies every statistic one to one from the meta; only KeyType changes form, becoming text.
    /// </summary>
    public static TableFieldView ToView(this TableFieldMeta meta)
    {
        var view = meta.ToViewBase<TableFieldView>();
        view.Cardinality = meta.Cardinality;
        view.FieldName = meta.FieldName;
        view.HasDuplicates = meta.HasDuplicates;
        view.HasNull = meta.HasNull;
        view.InformationDensity = meta.InformationDensity;
        view.IsFieldOnTheFly = meta.IsFieldOnTheFly;
        view.IsSynthetic = meta.IsSynthetic;
        view.IsUsed = meta.IsUsed;
        view.KeyType = meta.KeyType.ToString();
        view.NonNulls = meta.NonNulls;
        view.PresentDistinctValues = meta.PresentDistinctValues;
        view.SubsetRatio = meta.SubsetRatio;
        view.TableName = meta.TableName;
        view.TotalDistinctValues = meta.TotalDistinctValues;
        return view;
    }

    /// <summary>
    /// Unlike ToView, omits IsFieldOnTheFly and IsUsed and adds the meta id as a string, so an
    /// export row and a view row for the same field carry different columns.
    /// </summary>
    public static ExportTableFieldViewModel ToExportView(this TableFieldMeta meta) =>
        new ExportTableFieldViewModel()
        {
            Cardinality = meta.Cardinality,
            FieldName = meta.FieldName,
            HasDuplicates = meta.HasDuplicates,
            HasNull = meta.HasNull,
            InformationDensity = meta.InformationDensity,
            IsSynthetic = meta.IsSynthetic,
            KeyType = meta.KeyType.ToString(),
            MetaId = meta.MetaId.Id.ToString(),
            NonNulls = meta.NonNulls,
            PresentDistinctValues = meta.PresentDistinctValues,
            SubsetRatio = meta.SubsetRatio,
            TableName = meta.TableName,
            TotalDistinctValues = meta.TotalDistinctValues
        };
}
