using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Placeholder for unknown or unsupported sheet action types.
/// Throws at execution time so the error surfaces explicitly rather than silently no-oping.
/// Undo is a no-op: no state was changed.
/// </summary>
public class NotImplementedAction : ISheetActionCommand
{
    private readonly string _actionType;

    public NotImplementedAction(string actionType)
    {
        _actionType = actionType;
    }

    /// <summary>
    /// A null action type gives an empty description rather than null.
    /// </summary>
    public string Description => _actionType ?? string.Empty;

    /// <summary>
    /// The method is async, so the exception is stored in the returned Task. It surfaces when the
    /// caller awaits, not when it calls.
    /// </summary>
    public async Task ExecuteAsync(IApp app)
    {
        throw new System.NotImplementedException(
            $"Unknown or unsupported sheet action type: {_actionType}");
    }

    public async Task UndoAsync(IApp app)
    {
        // No state to undo for unknown action types.
    }
}
