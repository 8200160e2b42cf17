/*
 * Shows a modal, resizable Syncfusion dialog that groups four script tools for one collector into
 * tabs. Open sets the shared visible field and re-renders. The dialog reports its own visibility
 * changes back through VisibleChanged, which writes the same field, so the next render does not
 * reopen it. BuildRenderTree gives the dialog a template with a fixed header title and a body
 * built by Content. Content reads the cascaded Collector to decide whether to add a scope warning,
 * and it passes CollectorId to every tool tab.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.ViewModels;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components.Dialogs;

public class ScriptGeneratorDialog : ComponentBase
{
    private string collectorId = default;
    private CollectorViewModel collector = default;
    /// <summary>
    /// This field alone controls the dialog's visibility. It is read on every render and is written
    /// both by Open and by the dialog's VisibleChanged callback.
    /// </summary>
    bool visible = false;
    [Parameter]
    public string CollectorId { get => collectorId; set => collectorId = value; }
    /// <summary>
    /// This value comes from an ancestor's cascading value, not from markup. Content reads its
    /// CollectionScope on every render, so an ancestor must cascade one before this dialog renders.
    /// </summary>
    [CascadingParameter] public CollectorViewModel Collector { get => collector; set => collector = value; }
    private bool Visible { get => visible; set => visible = value; }

    /// <summary>
    /// Setting the field alone would not show the dialog until something else re-rendered this
    /// component. StateHasChanged queues the render that passes Visible = true to SfDialog.
    /// </summary>
    public async void Open()
    {
        visible = true;
        StateHasChanged();
    }
    /// <summary>
    /// This only clears the field, so the dialog hides on the next render of this component.
    /// </summary>
    private void Close()
    {
        visible = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The integer arguments are sequence numbers that Blazor's diff uses to match render-tree
        // positions between renders, so each must stay a fixed literal for its position.
        __builder.OpenComponent<SfDialog>(0);
        __builder.AddComponentParameter(1, "Width", (object) "50%");
        __builder.AddComponentParameter(2, "Height", (object) "50%");
        __builder.AddComponentParameter(3, "EnableResize", (object) (bool) true);
        __builder.AddComponentParameter(4, "IsModal", (object) (bool) true);
        __builder.AddComponentParameter(5, "ZIndex", (object) (double)(200));
        __builder.AddComponentParameter(6, "Visible", (object) visible);
        // This is two-way binding. When the dialog changes its own visibility, it invokes this
        // callback with the new value, which is stored through Visible. The callback is created
        // with this component as its receiver, so the component re-renders afterwards.
        __builder.AddComponentParameter(7, "VisibleChanged", (object) EventCallback.Factory.Create<bool>((object) this, RuntimeHelpers.CreateInferredEventCallback<bool>((object) this, (Action<bool>) (a => Visible = a), this.visible)));
        __builder.AddAttribute(8, "ChildContent", (RenderFragment) Template);
        __builder.CloseComponent();
    }

    protected void Template(RenderTreeBuilder __builder3)
    {
        __builder3.OpenComponent<DialogTemplates>(9);
        // The header is fixed text. The body is delegated to Content, so it is rebuilt each time
        // the template renders.
        __builder3.AddAttribute(10, "Header", (RenderFragment) ((RenderTreeBuilder __builder4) => { __builder4.AddContent(11, "Script Generator"); }));
        __builder3.AddAttribute(12, "Content", (RenderFragment) (__builder2 => Content(__builder2)));
        __builder3.CloseComponent();
    }

    protected void Content(RenderTreeBuilder __builder)
    {
        // Only collectors whose scope is File skip the warning. Any other scope shows the red box
        // above the tabs, and the tabs render in both cases.
        if (Collector.CollectionScope != CollectionScope.File)
        {
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "rounded shadow-4 mb-3 mt-1 p-1 bg-danger");
            __builder.OpenComponent<CollectionScopeWarningMessage>(15);
            __builder.AddComponentParameter(16, "CollectorId", (object) CollectorId);
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        // The tabs are built as one animation settings block followed by the item list. The next
        // and previous animations are both set to None, so switching tabs is immediate.
        __builder.OpenComponent<SfTab>(17);
        __builder.AddAttribute(18, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder5) =>
        {
            __builder5.OpenComponent<TabAnimationSettings>(19);
            __builder5.AddAttribute(20, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder6) =>
            {
                __builder6.OpenComponent<TabAnimationNext>(21);
                __builder6.AddComponentParameter(22, "Effect", (object) AnimationEffect.None);
                __builder6.CloseComponent();
                __builder6.AddMarkupContent(23, "\r\n  ");
                __builder6.OpenComponent<TabAnimationPrevious>(24);
                __builder6.AddComponentParameter(25, "Effect", (object) AnimationEffect.None);
                __builder6.CloseComponent();
            }));
            __builder5.CloseComponent();
            __builder5.AddMarkupContent(26, "\r\n    ");
            __builder5.OpenComponent<TabItems>(27);
            __builder5.AddAttribute(28, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder7) =>
            {
                // Each TabItem takes its header through ChildContent and its body through
                // ContentTemplate. Every body is a tool given the same CollectorId, so all four
                // tabs work on the one collector.
                __builder7.OpenComponent<TabItem>(29);
                __builder7.AddAttribute(30, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder8) =>
                {
                    __builder8.OpenComponent<TabHeader>(31);
                    __builder8.AddComponentParameter(32, "Text", (object) "Numbered Bullet");
                    __builder8.CloseComponent();
                }));
                __builder7.AddAttribute(33,
                    "ContentTemplate",
                    (RenderFragment)((RenderTreeBuilder __builder9) =>
                    {
                        __builder9.OpenComponent<AutoNumberFieldsTool>(34);
                        __builder9.AddComponentParameter(35, "CollectorId", (object) CollectorId);
                        __builder9.CloseComponent();
                    }));
                __builder7.CloseComponent();
                __builder7.AddMarkupContent(36, "\r\n        ");
                __builder7.OpenComponent<TabItem>(37);
                __builder7.AddAttribute(38, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder8) =>
                {
                    __builder8.OpenComponent<TabHeader>(39);
                    __builder8.AddComponentParameter(40, "Text", (object) "Drop Fields");
                    __builder8.CloseComponent();
                }));
                __builder7.AddAttribute(41,
                    "ContentTemplate",
                    (RenderFragment)((RenderTreeBuilder __builder9) =>
                    {
                        __builder9.OpenComponent<DropFieldsTool>(42);
                        __builder9.AddComponentParameter(43, "CollectorId", (object) CollectorId);
                        __builder9.CloseComponent();
                    }));
                __builder7.CloseComponent();
                __builder7.AddMarkupContent(44, "\r\n        ");
                __builder7.OpenComponent<TabItem>(45);
                __builder7.AddAttribute(46, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder8) =>
                {
                    __builder8.OpenComponent<TabHeader>(47);
                    __builder8.AddComponentParameter(48, "Text", (object) "Drop Tables");
                    __builder8.CloseComponent();
                }));
                __builder7.AddAttribute(49,
                    "ContentTemplate",
                    (RenderFragment)((RenderTreeBuilder __builder9) =>
                    {
                        __builder9.OpenComponent<DropTablesTool>(50);
                        __builder9.AddComponentParameter(51, "CollectorId", (object) CollectorId);
                        __builder9.CloseComponent();
                    }));
                __builder7.CloseComponent();
                __builder7.AddMarkupContent(52, "\r\n        ");
                __builder7.OpenComponent<TabItem>(53);
                __builder7.AddAttribute(54, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder8) =>
                {
                    __builder8.OpenComponent<TabHeader>(55);
                    __builder8.AddComponentParameter(56, "Text", (object) "Load Tables");
                    __builder8.CloseComponent();
                }));
                __builder7.AddAttribute(57,
                    "ContentTemplate",
                    (RenderFragment)((RenderTreeBuilder __builder9) =>
                    {
                        __builder9.OpenComponent<LoadStatementTool>(58);
                        __builder9.AddComponentParameter(59, "CollectorId", (object) CollectorId);
                        __builder9.CloseComponent();
                    }));
                __builder7.CloseComponent();
            }));
            __builder5.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
