/*
 * Admin page that uploads one chosen file to the admin service and shows the result. All page
 * content is passed to AdminPasswordCheck as a RenderFragment attribute. The page state lives in
 * the fields `file`, `message` and `inputInformation`, which the handlers change and
 * `BuildPageContent` reads. SelectFile stores the picked file and clears any old result.
 * ImportCollection then awaits the service, stores either its returned text or an exception
 * message, clears the file and re-renders.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;
using Syncfusion.Blazor.Buttons;
using PageImportText = Ixlalix.UI.Resources.Pages.Admin.PageImport;

namespace Ixlalix.UI.Pages.Admin
{
    [Route("/import")]
    [Layout(typeof(AdminLayout))]
    [Authorize(Policy = "admin-policy")]
    public class PageImport : ComponentBase
    {
        /// <summary>
        /// Injected admin service; only ImportCollection calls it.
        /// </summary>
        [Inject]
        IAdminService Admin { get; set; } = default!;

        /// <summary>
        /// Null shows the choose-file branch; set by SelectFile and reset to null after every
        /// import attempt, whether it succeeded or failed.
        /// </summary>
        IBrowserFile? file;
        /// <summary>
        /// Null hides the result block; otherwise holds the service's returned text or an exception
        /// message.
        /// </summary>
        string? message = null;
        /// <summary>
        /// Set when an import starts, but rendered only inside the result block, so it appears
        /// together with `message`.
        /// </summary>
        string inputInformation = string.Empty;

        /// <summary>
        /// Sequence numbers 1 to 33 belong to BuildPageContent, so this method uses 0, 34 and 35 to
        /// keep them apart.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AdminPasswordCheck>(0);
            builder.AddAttribute(1, StringTable.bhg(-874725807), (RenderFragment)BuildPageContent);
            builder.CloseComponent();
            builder.AddMarkupContent(34, StringTable.bhg(-874714436));
            builder.AddMarkupContent(35, StringTable.bhg(-874660714));
        }

        private void BuildPageContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(2, StringTable.bhg(-874736067));
            builder.AddContent(3, PageImportText.PageHeading);
            builder.CloseElement();

            // Exactly one branch renders: the choose prompt while no file is held, or the import
            // button plus file name once one is.
            if (file == null)
            {
                builder.OpenElement(4, StringTable.bhg(-874730179));
                builder.AddAttribute(5, StringTable.bhg(-874739894), StringTable.bhg(-874660792));
                builder.AddAttribute(6, StringTable.bhg(-874726982), StringTable.bhg(-874660807));
                builder.AddContent(7, PageImportText.Button_Choose);
                builder.CloseElement();
                builder.AddMarkupContent(8, StringTable.bhg(-874728531));
                builder.OpenElement(9, StringTable.bhg(-874726724));
                builder.AddAttribute(10, StringTable.bhg(-874726982), StringTable.bhg(-874735852));
                builder.AddContent(11, PageImportText.Text_SelectFile);
                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<SfButton>(12);
                builder.AddComponentParameter(13, StringTable.bhg(-874728474), StringTable.bhg(-874660843));
                // Created with `this` as receiver, so the component re-renders after the handler's
                // task completes.
                builder.AddComponentParameter(14, StringTable.bhg(-874726835), EventCallback.Factory.Create<MouseEventArgs>(this, ImportCollection));
                builder.AddAttribute(15, StringTable.bhg(-874725807), (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.AddContent(16, PageImportText.Button_Import);
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(17, StringTable.bhg(-874728531));
                builder.OpenElement(18, StringTable.bhg(-874726724));
                builder.AddAttribute(19, StringTable.bhg(-874726982), StringTable.bhg(-874735852));
                builder.AddContent(20, file?.Name);
                builder.CloseElement();
            }

            if (message != null)
            {
                builder.OpenElement(21, StringTable.bhg(-874726976));
                builder.AddAttribute(22, StringTable.bhg(-874726982), StringTable.bhg(-874756813));
                builder.AddContent(23, inputInformation);
                builder.CloseElement();
                builder.AddMarkupContent(24, StringTable.bhg(-874728531));
                builder.OpenElement(25, StringTable.bhg(-874726976));
                builder.AddAttribute(26, StringTable.bhg(-874726982), StringTable.bhg(-874756813));
                builder.OpenElement(27, StringTable.bhg(-874726724));
                // The element's class is a fixed prefix plus one of two suffixes, chosen by
                // whether the message starts with a given string.
                builder.AddAttribute(28, StringTable.bhg(-874726982), StringTable.bhg(-874659845) + (message.StartsWith(StringTable.bhg(-874729252)) ? StringTable.bhg(-874732075) : StringTable.bhg(-874732053)));
                builder.AddContent(29, message);
                builder.CloseElement();
                builder.CloseElement();
            }

            // Rendered in both branches, so picking another file just replaces the one held.
            builder.OpenComponent<InputFile>(30);
            builder.AddComponentParameter(31, StringTable.bhg(-874728002), StringTable.bhg(-874660792));
            builder.AddComponentParameter(32, StringTable.bhg(-874722421), EventCallback.Factory.Create<InputFileChangeEventArgs>(this, SelectFile));
            builder.AddComponentParameter(33, StringTable.bhg(-874771850), StringTable.bhg(-874753365));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Clearing `message` hides the previous import's result until the next import finishes.
        /// </summary>
        private async void SelectFile(InputFileChangeEventArgs e)
        {
            file = e.File;
            message = null;
        }

        private async Task ImportCollection()
        {
            // Recorded before the await so the file name still exists; `file` is set to null
            // afterwards.
            inputInformation = string.Format(PageImportText.Text_ImportingFile, file?.Name);
            try
            {
                message = await Admin.ImportCollection(file);
            }
            catch (Exception ex)
            {
                // A thrown exception's text uses the same display path as a returned message.
                message = ex.Message;
            }
            file = null;
            // Requests a render once the import has finished.
            StateHasChanged();
        }
    }
}
