using Newtonsoft.Json.Linq;
using Ixlalix.Shared.Model.Apps;

namespace Ixlalix.Service.Services
{
  public partial class QswService
  {
    /// <summary>
    /// One row of the QRS reloadtask table (columns as requested in GetReloadScriptLogs).
    /// </summary>
    private static ScriptLogMeta ParseReloadScriptLogRow(JToken row, ILookup<string, int> columnLookup) =>
      new ScriptLogMeta
      {
        Log = GetValue<string>(row, columnLookup, "log"),
        EndTime = GetValue<DateTime>(row, columnLookup, "logStopTime"),
        ReloadId = GetValue<string>(row, columnLookup, "reloadId"),
        FileReferenceID = GetValue<string>(row, columnLookup, "fileReferenceId")
      };
  }
}
