using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Popups;
using System;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components.Dialogs
{
    /// <summary>
    /// Renders a dialog that shows the statements of a statement collector, formatted as HTML markup.
    /// </summary>
    public class HtmlViewDialog : ComponentBase
    {
        #region Fields

        private string collectorId;
        private bool isInitialized = false;
        private string htmlViewResults = string.Empty;
        private SfDialog dialog;
        private bool visible = false;

        /// <summary>
        /// Supplied by dependency injection before initialization.
        /// </summary>
        [Inject]
        private IAnalysisService analysisService { get; set; } = default!;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the ID of the statement collector containing data for display
        /// </summary>
        [Parameter]
        public string? CollectorId
        {
            get
            {
                return collectorId;
            }
            set
            {
                collectorId = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds the dialog, or a loading message while there is nothing to show.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until OnInitializedAsync has run, only a loading message is shown. htmlViewResults
            // starts as an empty string, so it is null only if the service returned null.
            if (!isInitialized || htmlViewResults == null)
            {
                builder.OpenComponent<LoadingMessage>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, StringTable.Get(-874726976));
            builder.AddAttribute(2, StringTable.Get(-874728002), StringTable.Get(-874719909));
            builder.AddAttribute(3, StringTable.Get(-874726982), StringTable.Get(-874728029));

            builder.OpenComponent<SfDialog>(4);
            builder.AddComponentParameter(5, StringTable.Get(-874727640), true);
            builder.AddComponentParameter(6, StringTable.Get(-874727670), true);
            builder.AddComponentParameter(7, StringTable.Get(-874727660), true);
            builder.AddComponentParameter(8, StringTable.Get(-874727585), StringTable.Get(-874728079));
            builder.AddComponentParameter(9, StringTable.Get(-874727609), StringTable.Get(-874728079));
            builder.AddComponentParameter(10, StringTable.Get(-874728883), visible);
            // Copies visibility changes made by the dialog itself back into visible, so a later
            // render does not reopen a dialog the user has closed.
            builder.AddComponentParameter(11, StringTable.Get(-874735683), EventCallback.Factory.Create<bool>(this, value => visible = value));
            builder.AddAttribute(12, StringTable.Get(-874725807), (RenderFragment)RenderDialogContent);
            // dialog is set only when this branch renders, not while the loading message is shown.
            builder.AddComponentReferenceCapture(16, component => dialog = (SfDialog)component);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Marks the component as initialized.
        /// Occurs when the component is initialized.
        /// </summary>
        /// <returns>A task indicating that the action is complete</returns>
        protected override async Task OnInitializedAsync()
        {
            // Setting this flag switches BuildRenderTree from the loading message to the dialog.
            isInitialized = true;
        }

        /// <summary>
        /// Opens the dialog, showing the statements as HTML
        /// </summary>
        public async void Open()
        {
            // Open the dialog
            visible = true;
            // The dialog is rendered at once with whatever content it held before, and is rendered
            // again once the HTML has arrived.
            StateHasChanged();
            // Get HTML view content
            htmlViewResults = await analysisService.GetHtmlView(CollectorId, "Statement Collector");
            // Update display when complete
            StateHasChanged();
        }

        /// <summary>
        /// Builds the dialog body holding the HTML content.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(13);
            // MarkupString inserts the service's HTML as raw markup without encoding it.
            builder.AddAttribute(14, StringTable.Get(-874727719), (RenderFragment)(content => content.AddContent(15, new MarkupString(htmlViewResults))));
            builder.CloseComponent();
        }

        #endregion Methods
    }
}
