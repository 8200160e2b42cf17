/*
 * Holds a label and its value, both kept as strings.
 */
namespace Ixlalix.Shared.ViewModels
{
	public class KpiDataViewModel
	{
		public string Label { get; set; }
		public string Value { get; set; }
	}
}
