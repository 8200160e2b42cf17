using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Ixlalix.UI.Components;
    public class StopwatchDisplay : ComponentBase, IDisposable
    {
        private DateTime CurrentTime;
        private readonly CancellationTokenSource _cts = new();

        [Parameter]
        public DateTime StartTime { get; set; }
        [Parameter]
        public int Interval { get; set; } = 1;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, StringTable.bhg(-874726724));
            builder.AddContent(1, StringTable.bhg(-874732670));
            // CurrentTime is set before the first render, so elapsed time shows immediately.
            builder.AddContent(2, (CurrentTime - StartTime).ToString(StringTable.bhg(-874747375)));
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            CurrentTime = DateTime.Now;
            // The loop runs until the component is disposed, so the first render happens at the first
            // await and ticks continue while the component lives.
            while (!_cts.IsCancellationRequested)
            {
                // Interval is in seconds, so 5 waits 5000 ms; zero or negative values throw from
                // Task.Delay, except -1, which waits until the component is disposed.
                try
                {
                    await Task.Delay(Interval * 1000, _cts.Token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                CurrentTime = DateTime.Now;
                StateHasChanged();
            }
        }

        public void Dispose()
        {
            _cts.Cancel();
        }
    }
