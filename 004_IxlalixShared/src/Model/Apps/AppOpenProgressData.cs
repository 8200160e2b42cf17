/*
 * Records one app open and its progress steps. Setting ProgressMessages computes each step's
 * StepDuration from the gap to the next step's timestamp. AppOpenProgressType is then derived from
 * the step count and the step names.
 */
using Ixlalix.Shared.Converters;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Apps;

public class AppOpenProgressData
{
	public bool NoData { get; set; }
	public string AppId { get; init; }
	public string ConnectionId { get; init; }
	public DateTime AppOpenTime { get; init; }
	public TimeSpan AppOpenDuration { get; set; } = TimeSpan.Zero;
	
	public IEnumerable<AppOpenProgressStep> ProgressMessages
	{
		get => _progressMessages;
		set
		{
			_progressMessages = value;
			CalculateStepDuration(_progressMessages);
		}
	}

	[JsonConverter(typeof(EnumConvertor<AppOpenType>))]
	public AppOpenType AppOpenProgressType
	{
		get
		{
			// Exactly three steps counts as Fast before any step name is checked.
			if (ProgressMessages.Count() == 3)
			{
				return AppOpenType.Fast;
			}

			if (ProgressMessages
				.Select(m => m.ProgressStep)
				.Any(x => x == "Loading from storage"))
			{
				return AppOpenType.Cold;
			}

			return AppOpenType.Warm;
		}
	}

	private IEnumerable<AppOpenProgressStep> _progressMessages = Enumerable.Empty<AppOpenProgressStep>();

	private static void CalculateStepDuration(IEnumerable<AppOpenProgressStep> progressMessages)
	{
		for (var i = 0; i < progressMessages.Count(); i++)
		{
			// A timestamp that is too short or not numeric at characters 2 to 7 throws here and is
			// ignored, so that step keeps its default duration of -1.
			try
			{
				var start = Convert.ToInt32(progressMessages.ElementAt(i).StepTimestamp.Substring(2, 6));
				// With starts of 100 and 250, the first step gets 150; the last step has no
				// successor, so end equals start and its duration is 0.
				var end = i + 1 < progressMessages.Count() ? Convert.ToInt32(progressMessages.ElementAt(i + 1).StepTimestamp.Substring(2, 6)) : start;

				progressMessages.ElementAt(i).StepDuration = end - start;
			}
			catch
			{
			}
		}
	}
}
