/*
 * Fetches one collector by CollectorId and, once it is loaded, shows a red warning line when its
 * collection scope is anything other than All. Until the fetch assigns Collector a loading message
 * is shown, and with scope All the component renders nothing.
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
    using Ixlalix.Shared.Helpers;

    public class CollectionScopeWarningMessage : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Collector stays null until GetCollector returns. If it returns null, the loading
            // message stays on screen.
            if (Collector == null)
            {
                __builder.OpenComponent<LoadingMessage>(0);
                __builder.CloseComponent();
            }
            else if(Collector.CollectionScope != CollectionScope.All)
            {
                __builder.OpenElement(1, "span");
                // The parent's CssClass goes on the span; a null value leaves the class attribute
                // off.
                __builder.AddAttribute(2, "class", CssClass);
                __builder.AddAttribute(3, "style", "color:red");
                // The warning text comes from the shared CollectorViewResources and is passed with
                // the current scope value to Formatter.FormatString.
                __builder.AddContent(4, Formatter.FormatString(CollectorViewResources.Text_CollectionScopeWarningMessage, Collector.CollectionScope));
                __builder.CloseElement();
            }
        }
        #pragma warning restore 1998
 
        [Parameter] public string CollectorId { get; set; }
        [Parameter] public string CssClass { get; set; }

        [Inject] public Ixlalix.UI.Service.IAnalysisService AnalysisService { get; set; }
        private CollectorViewModel Collector;
        /// <summary>
        /// Runs once per component instance, so a later CollectorId change does not fetch the
        /// collector again.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Collector = await AnalysisService.GetCollector(CollectorId);
        }
    }
}
#pragma warning restore 1591
