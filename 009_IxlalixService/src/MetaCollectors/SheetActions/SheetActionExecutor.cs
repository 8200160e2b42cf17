using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Qlik.Engine;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Executes and undoes sheet action commands for each analyzed sheet.
/// Usage per sheet:
///   1. Call ApplyForSheetAsync(sheetId, app) before collecting each object's metadata.
///      This undoes actions from the previous sheet and applies new ones.
///   2. UndoCurrentActionsAsync() may be called to revert the active sheet's actions.
/// </summary>
public class SheetActionExecutor
{
    /// <summary>
    /// Lists are built once per ObjectId and reused on every visit to that sheet. The command
    /// instances, with their _applied and previous-value state, are shared across visits.
    /// </summary>
    private readonly Dictionary<string, List<ISheetActionCommand>> _sheetCommands;
    private readonly string _globalBookmark;
    private string _activeSheet;
    private List<ISheetActionCommand> _activeCommands = new List<ISheetActionCommand>();

    public SheetActionExecutor(IEnumerable<ActionMeta> sheetActions, string globalBookmarkId = "")
    {
        _globalBookmark = globalBookmarkId ?? string.Empty;
        // Dictionary keys cannot be null, so an ActionMeta with a null ObjectId makes ToDictionary
        // throw here.
        _sheetCommands = sheetActions
            .GroupBy(a => a.ObjectId)
            .ToDictionary(g => g.Key, g => SheetActionCommandFactory.CreateAll(g));
    }

    /// <summary>
    /// Descriptions are joined in execution order, for example "clearall &gt; sense_vset: vX=1".
    /// </summary>
    public string ActiveActionsDescription =>
        _activeCommands.Count > 0
            ? string.Join(" > ", _activeCommands.Select(c => c.Description))
            : string.Empty;

    /// <summary>
    /// Undoes previous sheet state and applies commands for the given sheet.
    /// No-op when sheetId is already the active sheet.
    /// Collects errors into the returned list rather than throwing.
    /// </summary>
    public async Task<List<CollectorError>> ApplyForSheetAsync(string sheetId, IApp app)
    {
        var errors = new List<CollectorError>();
        // _activeSheet starts null, so a first call with a null sheetId returns without undoing or
        // applying anything.
        if (sheetId == _activeSheet)
        {
            return errors;
        }

        // The previous sheet is undone first. Its errors are returned together with any execute
        // errors for the new sheet.
        errors.AddRange(await UndoCurrentActionsAsync(app));
        _activeSheet = sheetId;
        _activeCommands = new List<ISheetActionCommand>();

        if (!string.IsNullOrEmpty(sheetId) && _sheetCommands.TryGetValue(sheetId, out var commands))
        {
            // The list is set before executing, so commands that failed are still undone later.
            // Their own _applied checks turn those undos into no-ops.
            _activeCommands = commands;
            foreach (var command in commands)
            {
                try
                {
                    // A failing command is recorded, and the remaining commands still run.
                    await command.ExecuteAsync(app);
                }
                catch (System.Exception ex)
                {
                    errors.Add(ErrorCollector.CollectError(
                        $"Failed to execute sheet action: {command.Description}",
                        $"SheetActionExecutor.ApplyForSheetAsync sheet={sheetId}: {ex.Message}",
                        ex, "SheetActionExecutor"));
                }
            }
        }
        return errors;
    }

    /// <summary>
    /// Undoes currently applied commands in reverse order, then resets to default state
    /// by reasserting the global bookmark (if set).
    /// </summary>
    public async Task<List<CollectorError>> UndoCurrentActionsAsync(IApp app)
    {
        var errors = new List<CollectorError>();
        // With nothing active, the global bookmark is not reapplied either.
        if (_activeCommands.Count == 0)
        {
            return errors;
        }

        // Reverse order undoes later commands first, so each undo sees the state its own execute
        // left.
        for (int i = _activeCommands.Count - 1; i >= 0; i--)
        {
            try
            {
                await _activeCommands[i].UndoAsync(app);
            }
            catch (System.Exception ex)
            {
                errors.Add(ErrorCollector.CollectError(
                    $"Failed to undo sheet action: {_activeCommands[i].Description}",
                    $"SheetActionExecutor.UndoCurrentActionsAsync: {ex.Message}",
                    ex, "SheetActionExecutor"));
            }
        }
        // The list is cleared even when some undos failed, so those undos are not retried.
        // _activeSheet is not reset, so ApplyForSheetAsync for the same sheet then returns early
        // without reapplying.
        _activeCommands = new List<ISheetActionCommand>();

        if (!string.IsNullOrEmpty(_globalBookmark))
        {
            try
            {
                // The boolean result is not checked. Only exceptions are recorded as errors.
                await app.ApplyGenericBookmarkAsync(_globalBookmark);
            }
            catch (System.Exception ex)
            {
                errors.Add(ErrorCollector.CollectError(
                    "Failed to re-apply global bookmark during undo",
                    $"SheetActionExecutor.UndoCurrentActionsAsync bookmark={_globalBookmark}: {ex.Message}",
                    ex, "SheetActionExecutor"));
            }
        }
        return errors;
    }

    public bool HasActionsForSheet(string sheetId)
        => !string.IsNullOrEmpty(sheetId) && _sheetCommands.ContainsKey(sheetId);
}
