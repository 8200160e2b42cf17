/*
 * Describes a function for display: its name, use count and a list of meta ids, which generated
 * views omit.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels
{
	public class FunctionViewModel : MetaBaseViewModel
	{
		public string Name { get; set; } = "";
		[Display(Name = "Use Count", GroupName = "FlagDetail")]
		public int UseCount { get; set; }
		[Display(AutoGenerateField = false)]
		public List<int> MetaIdCollection { get; set; }
	}
}
