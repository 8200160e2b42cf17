/*
 * Stores each collector's analysis flag states as one JSON string, in a row keyed by the collector
 * id, through the injected UI context. Loading yields an empty list when no row exists or reading
 * fails. Save and delete catch and log their errors instead of throwing them.
 */
using NLog;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Persistence;

public class UiRepository : IUiRepository
{
    private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    private UiRepoContext db;

    public UiRepository(UiRepoContext uiRepoContext)
    {
        db = uiRepoContext;
    }

    public List<AnalysisFlagState> LoadFlags(string collectorId)
    {
        try
        {
            // Find looks the row up by its primary key, SerializedFlagStateId.
            SerializedFlagState temp = db.SerializedFlagStates.Find(collectorId);
            return temp == null
                ? new List<AnalysisFlagState>()
                : Util.DeserializeJson<List<AnalysisFlagState>>(temp.SerializedData);
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error loading FlagState for " + collectorId + ": " + Util.GetExceptionMessages(ex));
            return new List<AnalysisFlagState>();
        }
    }

    public void SaveFlags(string collectorId, IEnumerable<AnalysisFlagState> flags)
    {
        try
        {
            SerializedFlagState serializedData = db.SerializedFlagStates.Find(collectorId);

            // Updates the tracked row when one exists and adds a new row otherwise. The single
            // SaveChanges writes either case, so saving twice for one collector overwrites the row
            // rather than adding a second one.
            if (serializedData != null)
            {
                serializedData.SerializedData = Util.SerializeJson(flags);
            }
            else
            {
                db.Add(new SerializedFlagState
                    { SerializedFlagStateId = collectorId, SerializedData = Util.SerializeJson(flags) });
            }

            db.SaveChanges();
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error saving FlagState for " + collectorId + ": " + Util.GetExceptionMessages(ex));
        }
    }

    public void DeleteFlags(string collectorId)
    {
        try
        {
            // Deleting flags for a collector that has none stored does nothing.
            SerializedFlagState serializedData = db.SerializedFlagStates.Find(collectorId);
            if (serializedData != null)
            {
                db.SerializedFlagStates.Remove(db.SerializedFlagStates.Find(collectorId));
                db.SaveChanges();
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error deleting flags for " + collectorId + ": " + Util.GetExceptionMessages(ex));
        }
    }
}
