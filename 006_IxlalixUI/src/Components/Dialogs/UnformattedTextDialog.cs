/*
 * Shows read-only text in a centered, draggable, resizable Syncfusion dialog sized to its longest
 * line. The dialog is always rendered hidden, and callers open it through ShowAsync, which uses
 * the SfDialog reference captured during rendering. On each render, Title sets the header, Modal
 * sets modality and Text fills the monospace body.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components.Dialogs;

public class UnformattedTextDialog : ComponentBase
{
    [Parameter]
    public string Text { get; set; } = string.Empty;
    bool visible = false;
    [Parameter]
    public bool Modal { get; set; }
    private string _title = string.Empty;
    private SfDialog  dialog;

    [Parameter]
    public string Title { get => _title; set => _title = value; }
    [Parameter]
    public bool Visible { get => visible; set => visible = value; }

    private string MaxWidth()
    {
        // Splits on carriage returns, line feeds and their pairs, so each line is measured separately.
        // An empty Text gives one empty line, so the width is 300.
        var maxWidth = Math.Max((Text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Max(x => x.Length)*8), 300);
        // For example, a longest line of 50 characters gives 400, while a line of 20 gives 160,
        // which is raised to the 300 floor. The result is passed to SfDialog as its Width string.
        return maxWidth.ToString();
    }

    /// <summary>
    /// This needs the first render to have run, because dialog is assigned only by the reference
    /// capture.
    /// </summary>
    public async Task ShowAsync()
    {
        await dialog.ShowAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<SfDialog>(0);
        // The dialog is rendered hidden whatever the Visible parameter holds, so opening goes
        // through ShowAsync.
        __builder.AddComponentParameter(1,
            "Visible",
            (object) (bool) false);
        __builder.AddComponentParameter(2,
            "ShowCloseIcon",
            (object) (bool) true);
        __builder.AddComponentParameter(3,
            "AllowDragging",
            (object) (bool) true);
        __builder.AddComponentParameter(4,
            "EnableResize",
            (object) (bool) true);
        __builder.AddComponentParameter(5,
            "CloseOnEscape",
            (object) (bool) true);
        __builder.AddComponentParameter(6,
            "IsModal",
            (object) Modal);
        __builder.AddComponentParameter(7,
            "Header",
            (object) Title);
        // The width is recomputed on every render, so it follows Text as of the latest render.
        __builder.AddComponentParameter(8,
            "Width",
            (object) MaxWidth());
        __builder.AddComponentParameter(9,
            "ResizeHandles",
            (object) new ResizeDirection[1] { ResizeDirection.All });
        __builder.AddAttribute(10,
            "ChildContent",
            (RenderFragment)((RenderTreeBuilder __builder2) =>
            {
                // This centers the dialog on both axes.
                __builder2.OpenComponent<DialogPositionData>(11);
                __builder2.AddComponentParameter(12,
                    "X",
                    (object) "center");
                __builder2.AddComponentParameter(13,
                    "Y",
                    (object) "center");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(14,
                    "\r\n        ");
                __builder2.OpenElement(15, "p");
                __builder2.AddAttribute(16,
                    "class",
                    "fs-6 fw-lighter font-monospace");
                __builder2.AddContent(17,
                    (object) Text);
                __builder2.CloseElement();
            }));
        // After rendering, this stores the rendered SfDialog instance in dialog, which ShowAsync
        // relies on.
        __builder.AddComponentReferenceCapture(18,
            (Action<object>) (__value => dialog = (SfDialog) __value));
        __builder.CloseComponent();
    }
}
