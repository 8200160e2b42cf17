/*
 * Flattens a Collector meta record and its nested CollectorOptions into a single
 * CollectorViewModel. Most properties are copied one-for-one. The analyzer and collector step
 * lists go through the CollectorStep overload below. The collection scope is reduced from several
 * option flags to one enum value by GetCollectionScope.
 */
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapCollectorExt
{
	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static CollectorViewModel ToView(this Collector meta)
	{
		// A missing step container or step list becomes an empty list. CollectorOptions and
		// CollectionServer are read directly, so both must be non-null. TrimEnd removes every
		// trailing slash, so a server value ending in "//" loses both. ModelIsLoaded only reports
		// whether MetaModel is present. A null RequestSource becomes an empty string, and Status
		// is sent as the enum's name.
		return new CollectorViewModel()
			{
				AnalysisEnd = meta.AnalysisEnd,
				AnalysisStart = meta.AnalysisStart,
				AnalysisVersion = meta.AnalysisVersion,
				AnalyzerSteps = meta.AnalyzerSteps?.Steps?.Select(cs => cs.ToView()).ToList() ?? [],
				AppId = meta.AppId,
				AppName = meta.AppName,
				ApplySheetActions = meta.CollectorOptions.ApplySheetActions,
				Bookmark = meta.CollectorOptions.Bookmark,
				CalcTimeEnd = meta.CalcTimeEnd,
				CalcTimeStart = meta.CalcTimeStart,
				CollectCalcTime = meta.CollectorOptions.CollectCalcTime,
				CollectCalcTimeSheetsString = meta.CollectorOptions.CollectCalcTimeSheetsString,
				CollectionEnd = meta.CollectionEnd,
				CollectionScope = GetCollectionScope(meta.CollectorOptions),
				CollectionServer = meta.CollectionServer.TrimEnd('/'),
				CollectionSize = meta.CollectionSize,
				CollectionStart = meta.CollectionStart,
				SpaceOrStream = meta.SpaceOrStream,

				CollectorIsLicensed = meta.CollectorIsLicensed,
				CollectorVersion = meta.CollectorVersion,
				CollectorSteps = meta.CollectorSteps?.Steps?.Select(cs => cs.ToView()).ToList() ?? [],
				CollectorTaskLimit = meta.CollectorTaskLimit,
				CompletedDateTime = meta.CompletedDateTime,
				ConnectionUserId = meta.ConnectionUserId,
				CreatedDateTime = meta.CreatedDateTime,
				CurrentSelections = meta.CurrentSelections,
				Description = meta.CollectorOptions.Description,
				ErrorMessage = meta.ErrorMessage,
				FlagCount = meta.FlagCount,
				FlagTypeCounts = meta.FlagTypeCounts,
				IsError = meta.IsError,
				HubUrl = meta.HubUrl,
				Id = meta.Id,
				IncludeDisabledProperties = meta.CollectorOptions.IncludeDisabledProperties,
				IsCollecting = meta.IsCollecting,
				IsCompleted = meta.IsCompleted,
				IsImported = meta.IsImported,
				IsInProcess = meta.IsInProcess,
				IsLoaded = meta.IsLoaded,
				IsReady = meta.IsReady,
				KpiView = meta.KpiView,
				LastAnalysisReference = meta.LastAnalysisReference,
				LastStartDateTime = meta.LastStartDateTime,
				ModelIsLoaded = meta.MetaModel != null,
				Progress = meta.Progress,
				QlikEngineVersion = meta.QlikEngineVersion,
				QlikPlatform = meta.QlikPlatform,
				RequestSource = meta.RequestSource ?? string.Empty,
				Status = meta.Status.ToString(),
				UnProcessedPersonalSheets = meta.UnProcessedPersonalSheets,
				UserName = meta.UserName,
			};
	}

	/// <summary>
	/// Returns a ViewModel representing the passed in Meta object.
	/// </summary>
	public static CollectorStepViewModel ToView(this CollectorStep meta)
	{
		// Copies the four timing and count fields of one step; used for both step lists of a
		// Collector.
		return new CollectorStepViewModel()
			{
				EndTime = meta.EndTime,
				StartTime = meta.StartTime,
				StepName = meta.StepName,
				TotalItems = meta.TotalItems
			};
	}

	/// <summary>
	/// Flags are checked in a fixed priority order and the first true one wins. For example, with
	/// both CollectContentPublished and CollectContentUnpublished set, the result is
	/// ContentPublished.
	/// </summary>
	private static CollectionScope GetCollectionScope(CollectorOptions options)
	{
		if (options.CollectContentAll)
			return CollectionScope.All;

		if (options.CollectContentPublished)
			return CollectionScope.ContentPublished;

		if (options.CollectContentUnpublished)
			return CollectionScope.ContentUnpublished;

		// Reached only when no content flag is set.
		return CollectionScope.None;
	}
}
