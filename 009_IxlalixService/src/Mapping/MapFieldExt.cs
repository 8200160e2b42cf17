/*
 * Maps field metadata to two shapes: a display view model built on the shared ToViewBase fields,
 * and a flat export view model built from scratch with a string id. Both flatten list members into
 * comma-separated strings and fall back to empty or default values when no number format is set.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping
{
    public static class MapFieldExt
    {
        public static FieldViewModel ToView(this FieldMeta meta)
        {
            // The base members (flags, meta id, location, visibility) are filled first, and the
            // assignments below add only field-specific data.
            var fieldViewModel = meta.ToViewBase<FieldViewModel>(); ;  
            
            fieldViewModel.AlwaysOneSelected = meta.AlwaysOneSelected;
            fieldViewModel.ByteSize = meta.ByteSize;
            fieldViewModel.Cardinal = meta.Cardinal;
            fieldViewModel.Comment = meta.Comment;
            fieldViewModel.IndexBytes = meta.IndexBytes;
            fieldViewModel.IsDefinitionOnly = meta.IsDefinitionOnly;
            fieldViewModel.IsHidden = meta.IsHidden;
            fieldViewModel.IsIslandTable = meta.IsIslandTable;
            fieldViewModel.IsNumeric = meta.IsNumeric;
            fieldViewModel.IsSystem = meta.IsSystem;
            fieldViewModel.IsUsed = meta.IsUsed;
            fieldViewModel.KeyCount = meta.KeyCount;
            fieldViewModel.Name = meta.Name;
            // With no number format, the format string becomes empty and the type falls back to
            // the enum's default value, the same rule the export mapping uses.
            fieldViewModel.NumFormatFmt = meta.NumFormat?.Fmt ?? string.Empty;
            fieldViewModel.NumFormatType = meta.NumFormat?.Type ?? default(Qlik.Engine.FieldAttrType);
            fieldViewModel.NxDimensionType = meta.NxDimensionType;
            fieldViewModel.PointerBits = meta.PointerBits;
            // Source tables, and the tags below, are joined with a comma and a space, so a field
            // in tables A and B shows as "A, B" and an empty list gives an empty string.
            fieldViewModel.SrcTables = string.Join(", ", meta.SrcTables);
            fieldViewModel.SymbolWidth = meta.SymbolWidth;
            fieldViewModel.Tags = string.Join(", ", meta.Tags);
            fieldViewModel.TotalBytes = meta.TotalBytes;
            fieldViewModel.UseCount = meta.UseCount;
            fieldViewModel.Uses = meta.Uses;

            return fieldViewModel;
        }

        public static ExportFieldViewModel ToExportView(this FieldMeta meta)
        {
            // Created directly rather than through ToViewBase, so none of the shared base members
            // are set here and only the values below are copied.
            var view = new ExportFieldViewModel();

            view.AlwaysOneSelected = meta.AlwaysOneSelected;
            view.ByteSize = meta.ByteSize;
            view.Cardinal = (int)meta.Cardinal;
            view.Comment = meta.Comment;
            view.IndexBytes = meta.IndexBytes;
            view.IsDefinitionOnly = meta.IsDefinitionOnly;
            view.IsHidden = meta.IsHidden;
            view.IsIslandTable = meta.IsIslandTable;
            view.IsNumeric = meta.IsNumeric;
            view.IsSystem = meta.IsSystem;
            view.IsUsed = meta.IsUsed;
            view.KeyCount = meta.KeyCount;
            // The export keeps only the Id part of MetaId, converted to a string; its Type is
            // dropped.
            view.MetaId = meta.MetaId.Id.ToString();
            view.Name = meta.Name;
            view.NumFormatFmt = meta.NumFormat?.Fmt ?? string.Empty;
            view.NumFormatType = meta.NumFormat?.Type ?? default(Qlik.Engine.FieldAttrType);
            view.PointerBits = meta.PointerBits;
            view.SymbolWidth = meta.SymbolWidth;
            view.Tags = string.Join(", ", meta.Tags);
            view.TotalBytes = meta.TotalBytes;
            view.UseCount = meta.UseCount;

            return view;
        }
    }
}
