/*
 * Loads one collector and lists its properties as label and value rows inside a card.
 * OnInitializedAsync fetches the collector and then sets isInitialized; until then nothing is
 * rendered. The rows come from DetailComposer.AsProperties with the "Collector_" prefix, and Label
 * turns each row's resource key into display text, falling back to the raw key.
 */
#pragma warning disable 1591

namespace Ixlalix.UI.Components
{
    using System = global::System;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Configuration;
    using Ixlalix.Shared.Resources;
    using Ixlalix.Shared.ViewModels;
    using Ixlalix.UI.Service;
    using Ixlalix.Shared.Mapping;

    public class CollectorDetailCard : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if (isInitialized)
            {
                __builder.OpenElement(0, "card");
                __builder.AddAttribute(1, "class", "card");
                __builder.OpenElement(2, "ul");
                // One li per property, in the order AsProperties yields them; the same sequence
                // numbers repeat on each pass of the loop, which Blazor accepts for loop bodies.
                foreach (var prop in DetailComposer.AsProperties(Collector, "Collector_"))
                {
                    __builder.OpenElement(3, "li");
                    __builder.OpenElement(4, "div");
                    __builder.AddAttribute(5, "class", "col-md-2");
                    __builder.AddContent(6, Label(prop.ResourceKey));
                    __builder.CloseElement();
                    // Values flagged IsCode go inside pre, so their line breaks and spacing are
                    // kept; other values are plain text.
                    if (prop.IsCode)
                    {
                        __builder.OpenElement(7, "div");
                        __builder.AddAttribute(8, "class", "col-md-2");
                        __builder.OpenElement(9, "pre");
                        __builder.AddContent(10, prop.Value);
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(11, "div");
                        __builder.AddAttribute(12, "class", "col-md-2");
                        __builder.AddContent(13, prop.Value);
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
        #pragma warning restore 1998
 
        [Parameter] public string CollectorId { get; set; }

        [Inject] private IAnalysisService AnalysisService { get; set; }
        private CollectorViewModel Collector;
        private bool isInitialized;

        protected override async Task OnInitializedAsync()
        {
            Collector = await AnalysisService.GetCollector(CollectorId);
            // Set only after the await, so the first render, which happens while the fetch is
            // pending, produces no markup.
            isInitialized = true;
        }

        /// <summary>
        /// Looks up resourceKey in CollectorViewResources. Keys starting with "VG_" are looked up
        /// with their first 11 characters removed, and other keys are used whole. A null or empty
        /// lookup result returns resourceKey itself, so a missing translation shows the key instead
        /// of a blank label.
        /// </summary>
        string Label(string resourceKey)
        {
            var translation = resourceKey.StartsWith("VG_") ? CollectorViewResources.ResourceManager.GetString(resourceKey.Substring(11)) : CollectorViewResources.ResourceManager.GetString(resourceKey);
            if (!string.IsNullOrEmpty(translation))
                return translation;
            return resourceKey;
        }
    }
}
#pragma warning restore 1591
