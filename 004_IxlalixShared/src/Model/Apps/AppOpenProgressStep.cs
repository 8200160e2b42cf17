/*
 * One named step of an app open; StepDuration stays -1 until it is computed.
 */
namespace Ixlalix.Shared.Model.Apps;

public class AppOpenProgressStep
{
	public string ProgressStep { get; set; }
	public int StepDuration { get; set; } = -1;
	public string StepTimestamp { get; set; }
}
