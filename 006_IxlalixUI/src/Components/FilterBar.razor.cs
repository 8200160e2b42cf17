/*
 * Blazor component that draws a bar from the injected SessionState: an outer element, and when
 * lru() has items, a clear button plus one entry with a remove control per layer whose buj() is
 * non-empty. OnFilterChanged is passed to bsp at initialization and to bsq on disposal, so the
 * state can trigger re-renders. Clicks call bsp, then the optional parent callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.UI.Resources.Pages.Analyze;

namespace Ixlalix.UI.Components;

public class FilterBar : ComponentBase, IDisposable
{
    /// <summary>
    /// Set only after bsp receives the handler, so a component disposed before initialization ran
    /// skips bsq.
    /// </summary>
    private bool _isSubscribed;

    /// <summary>
    /// Awaited after the bsp() call on clear; skipped when null.
    /// </summary>
    [Parameter] public Func<Task>? ClearAction { get; set; }
    [Parameter] public string CssClass { get; set; } = string.Empty;
    [Parameter] public EventCallback OnLayerRemoved { get; set; }

    [Inject] private SessionState FilterState { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, StringTable.bhg(-874726976));
        builder.AddAttribute(1, StringTable.bhg(-874726982), StringTable.bhg(-874724439) + CssClass);
        // When lru() is empty, only the outer element renders and no clear button appears.
        if (FilterState.lru().Count > 0)
        {
            builder.OpenElement(2, StringTable.bhg(-874732845));
            builder.AddAttribute(3, StringTable.bhg(-874726982), StringTable.bhg(-874732864));
            builder.AddAttribute(4, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, OnClearClickedAsync));
            builder.AddContent(5, PageAnalysis.Button_Clear_Label);
            builder.CloseElement();
            foreach (FilterLayer layer in FilterState.lru())
            {
                // Layers with null or empty buj() get no entry and no remove control.
                if (!string.IsNullOrEmpty(layer.buj()))
                {
                    // Copying lir into a per-iteration local freezes the key at render time for
                    // the lambda below.
                    string key = layer.lir;
                    builder.OpenElement(6, StringTable.bhg(-874726724));
                    builder.AddAttribute(7, StringTable.bhg(-874726982), StringTable.bhg(-874724475));
                    builder.AddAttribute(8, StringTable.bhg(-874726782), layer.buk());
                    builder.AddContent(9, layer.buj());
                    builder.AddMarkupContent(10, StringTable.bhg(-874729153));
                    builder.OpenElement(11, StringTable.bhg(-874741505));
                    builder.AddAttribute(12, StringTable.bhg(-874726982), StringTable.bhg(-874724507));
                    builder.AddAttribute(13, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => OnRemoveLayerAsync(key))));
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
        }
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        FilterState.bsp(OnFilterChanged);
        _isSubscribed = true;
    }

    private void OnFilterChanged()
    {
        // Re-renders the bar whenever the state invokes this handler.
        StateHasChanged();
    }

    private async Task OnClearClickedAsync()
    {
        FilterState.bsp();
        if (ClearAction is not null)
        {
            await ClearAction();
        }
    }

    private async Task OnRemoveLayerAsync(string key)
    {
        // The parent callback runs only after this state call, and only if a handler was bound.
        FilterState.bsp(key);
        if (OnLayerRemoved.HasDelegate)
        {
            await OnLayerRemoved.InvokeAsync();
        }
    }

    public void Dispose()
    {
        if (_isSubscribed)
        {
            // Passes the same method group as bsp did; delegates compare equal by target and
            // method.
            FilterState.bsq(OnFilterChanged);
        }
    }
}
