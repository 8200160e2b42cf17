/*
 * Draws a fixed-height progress strip for one collector, showing its Progress value as a whole
 * percentage rounded up. The component keeps no state of its own; each render reads the Collector
 * parameter directly without a null check, so the parent must supply a Collector before it
 * renders.
 */
#pragma warning disable 1591

namespace Ixlalix.UI.Components
{
    using System = global::System;
    using System.Net.Http;
    using System.Net.Http.Json;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Configuration;

    public class CollectionProgressBar : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "col-12");
            __builder.AddAttribute(2, "style", "position: relative; height: 20px; ");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "progress");
            __builder.AddAttribute(5, "role", "progressbar");
            __builder.AddAttribute(6, "aria-label", "Collection Progress");
            __builder.AddAttribute(7, "style", "height: 20px;border: none");
            // Progress is read as a fraction of one and scaled to percent, both here and in the
            // visible text.
            __builder.AddAttribute(8, "aria-valuenow", (Collector.Progress * 100).ToString() + "%");
            __builder.AddAttribute(9, "aria-valuemax", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<decimal>(Collector.Progress * 100));
            // Ceiling rounds the shown figure up: a Progress of 0.451 becomes 45.1 and shows as
            // 46, 0.999 shows 100, and zero stays 0.
            __builder.AddContent(10, System.Math.Ceiling(Collector.Progress * 100));
            __builder.AddMarkupContent(11, "%<span></span>\r\n        </div>\r\n    </div>\r\n");
            __builder.CloseElement();
            __builder.CloseElement();
        }
        #pragma warning restore 1998
 
        [Parameter] public Ixlalix.Shared.ViewModels.CollectorViewModel Collector { get; set; }

        /// <summary>
        /// Only calls the base method; rendering already reads Collector fresh on every pass.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
        }
    }
}
#pragma warning restore 1591
