using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Sheet action command: selection scope operations.
///
/// Handled action types:
///   clearall   - ClearAllAsync (clear all selections in current app)
///   lockall    - LockAllAsync (lock all current selections)
///   unlockall  - UnlockAllAsync (unlock all current selections)
///   forward    - ForwardAsync (navigate selection forward)
///   back       - BackAsync (navigate selection back)
///
/// Undo: lockall/unlockall and forward/back are reversed; clearall is not undone.
/// </summary>
public class SelectionScopeAction : ISheetActionCommand
{
    private readonly string _actionType;
    private bool _applied;

    public SelectionScopeAction(string actionType)
    {
        _actionType = actionType;
    }

    public string Description => _actionType;

    public async Task ExecuteAsync(IApp app)
    {
        switch (_actionType?.ToLowerInvariant())
        {
            case "clearall":
                await app.ClearAllAsync(false);
                break;
            case "lockall":
                await app.LockAllAsync();
                break;
            case "unlockall":
                await app.UnlockAllAsync();
                break;
            case "forward":
                await app.ForwardAsync();
                break;
            case "back":
                await app.BackAsync();
                break;
            default:
                throw new System.InvalidOperationException($"Unknown selection scope action type: {_actionType}");
        }
        // Unknown types throw before this point, so _applied stays false for them.
        _applied = true;
    }

    public async Task UndoAsync(IApp app)
    {
        if (!_applied)
        {
            return;
        }
        // clearall has no case here. Its undo only resets the flag, and the cleared selections are
        // not restored.
        switch (_actionType?.ToLowerInvariant())
        {
            case "lockall":
                await app.UnlockAllAsync();
                break;
            case "unlockall":
                await app.LockAllAsync();
                break;
            // forward and back are each reversed by one step the other way. This assumes the app's
            // selection history did not change in between.
            case "forward":
                await app.BackAsync();
                break;
            case "back":
                await app.ForwardAsync();
                break;
        }
        _applied = false;
    }
}
