using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;

namespace Ixlalix.UI.Components;

/// <summary>
/// The views' grid: an SfGrid over Meta (unless a DataSource is given) whose context menu is
/// GridContextMenu; the edit, copy and export switches are kept for the view.
/// </summary>
public class IxlalixGrid<TValue> : SfGrid<TValue>
{
    [Parameter] public IEnumerable<TValue> Meta { get; set; }
    [Parameter] public object GridContextMenu { get; set; }
    [Parameter] public bool AllowAdding { get; set; }
    [Parameter] public bool AllowEditing { get; set; }
    [Parameter] public bool AllowDeleting { get; set; }
    [Parameter] public bool AllowCopy { get; set; }
    [Parameter] public bool AllowWordExport { get; set; }
    [Parameter] public bool ViewItemDetailEnabled { get; set; }

    protected override void OnParametersSet()
    {
        DataSource ??= Meta;
        ContextMenuItems ??= GridContextMenu;
        base.OnParametersSet();
    }
}
