/*
 * Applies a saved bookmark by id, and on undo clears every selection in the app rather than
 * restoring the earlier selection state.
 */
using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Sheet action command: applies a saved Qlik bookmark.
/// Undo: clears all selections.
/// </summary>
public class ApplyBookmarkAction : ISheetActionCommand
{
    private readonly string _bookmarkId;
    private bool _applied;

    public ApplyBookmarkAction(string bookmarkId)
    {
        _bookmarkId = bookmarkId;
    }

    public string Description => $"sense_apply_bookmark: {_bookmarkId}";

    public async Task ExecuteAsync(IApp app)
    {
        // The engine's success flag is kept, so a failed apply both throws and leaves UndoAsync
        // with nothing to clear.
        _applied = await app.ApplyGenericBookmarkAsync(_bookmarkId);
        if (!_applied)
        {
            throw new System.InvalidOperationException(
                $"Failed to apply bookmark '{_bookmarkId}'.");
        }
    }

    public async Task UndoAsync(IApp app)
    {
        // Only a successful apply is undone, and resetting the flag turns a second undo into a
        // no-op.
        if (_applied)
        {
            await app.ClearAllAsync(false);
            _applied = false;
        }
    }
}
