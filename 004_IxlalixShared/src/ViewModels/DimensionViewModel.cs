/*
 * Describes one dimension for display, extending MetaBaseViewModel with flags, counts, definition
 * text and where the dimension sits. Display attributes supply captions and the FlagDetail group.
 * AutoGenerateField = false leaves a member out of automatically generated views. DisplayFormatExt
 * links location-like members to the SheetId property by name. Several members are computed from
 * others rather than stored, so setting their sources changes them.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels
{
	public class DimensionViewModel : MetaBaseViewModel
	{
        /// <summary>
        /// Meta id type of the master items these views stand for.
        /// </summary>
        public static MetaIdViewModel GetMetaId => new() { Type = "MasterDimensionMeta" };

        [Display(Name = "Master Dimension", GroupName = "FlagDetail")]
        public bool IsMasterDimension { get; set; }
        [Display(Name = "In Master Library", AutoGenerateField = false)]
        public bool InMasterLibrary { get; set; }
        public string Fieldname { get; set; }
        /// <summary>
        /// Joins PropertyLocation and the inherited MetaLocation with " in ", e.g. "Chart Filter"
        /// and "Sheet 1" give "Chart Filter in Sheet 1". When both are null or empty, the result is
        /// just " in ".
        /// </summary>
        [Display(Name ="Location", GroupName = "FlagDetail")]
        [DisplayFormatExt(SheetId = "SheetId")]
        public string LocationDescription => PropertyLocation + " in " + MetaLocation;
        [Display(Name = "Dimension Type", GroupName = "FlagDetail")]
        public DimensionType DimensionType { get; set; }
        /// <summary>
        /// N0 shows the count with group separators and no decimals, e.g. 12345 as 12,345 under a
        /// culture that uses commas.
        /// </summary>
        [Display(Name = "Distinct Values", GroupName = "FlagDetail")]
        [DisplayFormat(DataFormatString = "N0")]
        public long Cardinal { get; set; }
        /// <summary>
        /// Derived on every read, so it is true only while UseCount is above zero; a UseCount of 0
        /// or less makes it false.
        /// </summary>
        [Display(Name = "Is Used")]
        public bool IsUsed => UseCount > 0;
        [Display(Name = "Use Count", GroupName = "FlagDetail")]
        public int UseCount { get; set; }
        /// <summary>
        /// Returns MetaLocation unchanged and is hidden from generated views.
        /// </summary>
        [Display(Name = "Chart Object", AutoGenerateField = false)]
        [DisplayFormatExt(SheetId = "SheetId")]
        public string ChartObject => MetaLocation;
        [Display(AutoGenerateField = false)]
        public string SheetId { get; set; }
        /// <summary>
        /// The string "SheetId" matches the name of the SheetId property, so renaming that property
        /// means changing these attribute values as well.
        /// </summary>
        [DisplayFormatExt(SheetId = "SheetId")]
        public string ObjectId { get; set; } = "";
        [Display(GroupName = "FlagDetail")]
        public string LibraryId { get; set; } = "";
        [Display(GroupName = "FlagDetail")]
        public string Label { get; set; } = "";
        public string Title { get; set; } = "";
        public string Grouping { get; set; } = "";
        [Display(Name = "Definition", GroupName = "FlagDetail")]
        public string Def { get; set; } = "";
        [Display(Name = "Syntax Error", GroupName = "FlagDetail")]
        public string CheckResult { get; set; } = "";
        /// <summary>
        /// Unlike most strings here, Error has no initializer and stays null until it is assigned.
        /// </summary>
        public string Error { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Description { get; set; } = "";
        /// <summary>
        /// AutoGenerateField = true keeps this flag in generated views explicitly.
        /// </summary>
        [Display(Name = "Dimension is Disabled", AutoGenerateField = true)]
        public bool     PropertyIsDisabled { get; set; }
        [Display(Name = "Full Property Path")]
        public string   FullPropertyPath { get; set; } = "";
        [Display(Name = "Property Path", AutoGenerateField = false)]
        public string   PropertyPath { get; set; } = "";
        [Display(Name = "Property Location", AutoGenerateField = false)]
        public string   PropertyLocation { get; set; } = "";
        [Display(Name = "Has Duplicate Label")]
        public bool     HasDuplicateLabel { get; set; }
        [Display(Name = "Has Duplicate Def")]
        public bool     HasDuplicateDef { get; set; }
        /// <summary>
        /// Stored on its own and not computed from HasDuplicateLabel or HasDuplicateDef, so whoever
        /// fills the model must set it separately.
        /// </summary>
        [Display(Name = "Has Duplicate")]
        public bool HasDuplicate { get; set; }
        public string   Tags {get;set;}
    }
}
