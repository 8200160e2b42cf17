/*
 * Maps an ActionMeta to an ActionViewModel. It starts from the shared ToViewBase fields and copies
 * the label, type, bookmark, field, variable, sequence and the containing object's name.
 */
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapActionExt
{
    public static ActionViewModel ToView(this ActionMeta meta)
    {
        var view = meta.ToViewBase<ActionViewModel>();
        view.Label = meta.ActionLabel;
        view.Type = meta.ActionType;
        view.Bookmark = meta.Bookmark;
        view.Field = meta.Field;
        // ContainingObjectRef must be set, or this line throws.
        view.ObjectName = meta.ContainingObjectRef.MetaName;
        view.MetaName = meta.MetaName;
        view.Sequence = meta.ActionSeq;
        view.Variable = meta.Variable;

        return view;
    }
}
