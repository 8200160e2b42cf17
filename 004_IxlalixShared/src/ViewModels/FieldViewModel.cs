/*
 * Describes one data field for display, extending MetaBaseViewModel with its value count, memory
 * sizes, usage, key count, flags, source tables, tags, comment and number format. IsUsed is a
 * stored nullable flag rather than being derived from UseCount, so it can be left unknown.
 * NxDimensionType and FieldAttrType come from the Qlik.Engine library.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Qlik.Engine;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model;

namespace Ixlalix.Shared.ViewModels
{
	public class FieldViewModel : MetaBaseViewModel
	{
		[Display(GroupName = "FlagDetail")]
		public string Name { get; set; }
		/// <summary>
		/// N0 shows whole numbers with group separators, e.g. 1048576 as 1,048,576 under a culture
		/// that uses commas.
		/// </summary>
		[Display(Name = "Total Values", GroupName = "FlagDetail")]
		[DisplayFormat(DataFormatString = "N0")]
		public long Cardinal { get; set; }
		[Display(Name = "Total Bytes", GroupName = "FlagDetail")]
		[DisplayFormat(DataFormatString = "N0")]
		public long TotalBytes { get; set; }
		[DisplayFormat(DataFormatString = "N0")]
		public long ByteSize { get; set; }
		/// <summary>
		/// N2 rounds the shown value to two decimals, e.g. 3.14159 displays as 3.14, while the
		/// stored decimal keeps full precision.
		/// </summary>
		[Display(Name = "Average Symbol Width", GroupName = "FlagDetail")]
		[DisplayFormat(DataFormatString = "N2")]
		public decimal SymbolWidth { get; set; }
		[DisplayFormat(DataFormatString = "N0")]
		public long IndexBytes { get; set; }
		public int PointerBits { get; set; }
        [Display(Name = "Use Count", GroupName = "FlagDetail")]
        public int UseCount { get; set; }
        [Display(Name = "Key Count", GroupName = "FlagDetail")]
        public int KeyCount { get; set; }
        /// <summary>
        /// Null means the usage is not known, which is distinct from false.
        /// </summary>
        [Display(Name = "Is Used")]
        public bool? IsUsed { get; set; }
        public bool IsHidden { get; set; }
        public bool IsSystem { get; set; }
        public bool IsIslandTable { get; set; }
        public bool AlwaysOneSelected { get; set; }
        /// <summary>
        /// Hidden from generated views, though still set and read like the other flags.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public bool IsDefinitionOnly { get; set; }
        public bool IsNumeric { get; set; }
        /// <summary>
        /// All source tables share this single string, captioned "Table(s)".
        /// </summary>
        [Display(Name = "Table(s)", GroupName = "FlagDetail")]
        public string SrcTables { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Tags { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Comment { get; set; }
        [Display(Name = "Dimension Type")]
        public NxDimensionType NxDimensionType { get; set; }
        [Display(Name = "Number Format")]
        public string NumFormatFmt { get; set; }
        [Display(Name = "Number Format Type")]
        public FieldAttrType NumFormatType { get; set; }
        public string Uses { get; set; }
    }
}
