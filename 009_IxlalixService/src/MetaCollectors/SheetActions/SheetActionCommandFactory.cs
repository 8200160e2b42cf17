/*
 * Turns extracted action records into executable commands by routing each one on its
 * case-insensitive type, and orders a batch by sequence number.
 */
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

/// <summary>
/// Maps an extracted ActionMeta to the appropriate ISheetActionCommand instance.
/// </summary>
public static class SheetActionCommandFactory
{
    /// <summary>
    /// Each command gets only the record fields its type uses, plus the original-cased type for its
    /// own switch and description. A null or unrecognised type yields a command that throws when
    /// executed.
    /// </summary>
    public static ISheetActionCommand Create(ActionMeta action)
        => action.ActionType?.ToLowerInvariant() switch
        {
            "applybookmark"        => new ApplyBookmarkAction(action.Bookmark),
            "setvariable"          => new SetVariableAction(action.Variable, action.Value),
            "selectall"
            or "selectvalues"
            or "selectmatchingvalues"
            or "selectalternative"
            or "selectexcluded"
            or "selectpossible"
            or "toggleselect"
            or "clearfield"
            or "clearallbutthis"   => new FieldSelectionAction(action.ActionType, action.Field, action.Value),
            "lockfield"
            or "unlockfield"       => new LockFieldAction(action.ActionType, action.Field),
            "clearall"
            or "lockall"
            or "unlockall"
            or "forward"
            or "back"              => new SelectionScopeAction(action.ActionType),
            _                      => new NotImplementedAction(action.ActionType)
        };

    /// <summary>
    /// OrderBy is a stable sort, so records that share an ActionSeq keep their input order:
    /// sequences 2, 1, 2 run as 1 first, then both 2s in their original order.
    /// </summary>
    public static List<ISheetActionCommand> CreateAll(IEnumerable<ActionMeta> actions)
        => actions
            .OrderBy(a => a.ActionSeq)
            .Select(Create)
            .Where(cmd => cmd != null)
            .ToList();
}
