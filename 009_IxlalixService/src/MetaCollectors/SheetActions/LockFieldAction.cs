/*
 * Locks or unlocks one named field, chosen by a case-insensitive action type, and undoes the step
 * by running the opposite call on that same field.
 */
using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Sheet action command: field lock operations (lockfield/unlockfield).
///
/// Undo: reverses the lock/unlock.
/// </summary>
public class LockFieldAction : ISheetActionCommand
{
    private readonly string _actionType;
    private readonly string _fieldName;
    /// <summary>
    /// This is set only after the lock call returns, so an unknown type or a failed call leaves
    /// undo with nothing to reverse.
    /// </summary>
    private bool _applied;

    public LockFieldAction(string actionType, string fieldName)
    {
        _actionType = actionType;
        _fieldName = fieldName;
    }

    public string Description => $"{_actionType} {_fieldName}";

    public async Task ExecuteAsync(IApp app)
    {
        var field = await app.GetFieldAsync(_fieldName);
        // The type is lowercased before matching, so "LockField" also locks; a null or other type
        // throws after the field lookup.
        switch (_actionType?.ToLowerInvariant())
        {
            case "lockfield":
                await field.LockAsync();
                break;
            case "unlockfield":
                await field.UnlockAsync();
                break;
            default:
                throw new System.InvalidOperationException($"Unknown lock/unlock action type: {_actionType}");
        }
        _applied = true;
    }

    public async Task UndoAsync(IApp app)
    {
        if (!_applied)
        {
            return;
        }
        var field = await app.GetFieldAsync(_fieldName);
        // The inverse call runs instead of restoring the field's earlier state, so undoing
        // lockfield on an already locked field leaves it unlocked.
        switch (_actionType?.ToLowerInvariant())
        {
            case "lockfield":
                await field.UnlockAsync();
                break;
            case "unlockfield":
                await field.LockAsync();
                break;
        }
        _applied = false;
    }
}
