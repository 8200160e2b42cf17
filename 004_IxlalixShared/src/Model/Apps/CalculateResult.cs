/*
 * Outcome of calculating one object: calc time, result size, error code, and any applied selection
 * or bookmark, or exception text.
 */
using System.ComponentModel.DataAnnotations;
namespace Ixlalix.Shared.Model.Apps;
public class CalculateResult
{
	public string ObjectId { get; set; }
	[Display(Name = "Calc Time")]
	public double CalcTime { get; set; }
	public int NumOfColumns { get; set; }
	public int NumOfRows { get; set; }
	public int ErrorCode { get; set; }
	/// <summary>
	/// A value of -1 in either count means it was not set.
	/// </summary>
	public int MeasureCount { get; set; } = -1;
	public int DimensionCount { get; set; } = -1;
	public string SelectApplied { get; set; } = "";
	public string BookmarkApplied { get; set; } = "";
	public string Exception { get; set; } = "";
}
