/*
 * Renders a pop-up listing the descriptions of analysis flags, with a header counting them and a
 * single close button. BuildRenderTree declares the Syncfusion dialog and captures its reference
 * into the dialog field, while RenderDialogContent and RenderButtons supply its body. Open and
 * Close act through that captured reference, so they only work once the component has rendered at
 * least once.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.UI.Components.Help;
using Syncfusion.Blazor.Popups;
using System;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components.Dialogs
{
	/// <summary>
	/// Renders a dialog containing the descriptions of analysis flags.
	/// </summary>
	public class HelpFlagListDialog : ComponentBase
	{
        #region Fields

        /// <summary>
        /// Null until the reference capture in BuildRenderTree runs on first render; Open and Close
        /// dereference it without a check.
        /// </summary>
        private SfDialog dialog;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Builds the dialog and its contents.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddComponentParameter(1, StringTable.Get(-874727585), StringTable.Get(-874719903));
            builder.AddComponentParameter(2, StringTable.Get(-874727609), StringTable.Get(-874735652));
            builder.AddComponentParameter(3, StringTable.Get(-874727640), true);
            builder.AddComponentParameter(4, StringTable.Get(-874727660), true);
            // The visibility parameter is a constant, so showing and hiding happen only through
            // the ShowAsync and HideAsync calls on the captured reference.
            builder.AddComponentParameter(5, StringTable.Get(-874728883), false);
            builder.AddAttribute(6, StringTable.Get(-874725807), (RenderFragment)RenderDialogContent);
            builder.AddComponentReferenceCapture(20, component => dialog = (SfDialog)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens the Dialog
        /// </summary>
        public async Task Open()
        {
            // Requires a prior render; called before then, dialog is still null.
            await dialog.ShowAsync(false);
        }

        /// <summary>
        /// Closes the Dialog
        /// </summary>
        public async Task Close()
        {
            await dialog.HideAsync();
        }

        /// <summary>
        /// Builds the header with the number of flags, the flag descriptions and the buttons.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(7);
            builder.AddAttribute(8, StringTable.Get(-874729500), (RenderFragment)(header =>
            {
                // The count is read from the enum on every render, so adding a member to
                // AnalysisFlagType updates the header with no other change.
                header.AddContent(9, Enum.GetValues(typeof(AnalysisFlagType)).Length);
                header.AddContent(10, StringTable.Get(-874719861));
            }));
            builder.AddAttribute(11, StringTable.Get(-874727719), (RenderFragment)(content =>
            {
                content.OpenComponent<FlagDocHelp>(12);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(13, StringTable.Get(-874733231));

            builder.OpenComponent<DialogButtons>(14);
            builder.AddAttribute(15, StringTable.Get(-874725807), (RenderFragment)RenderButtons);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the button that closes the dialog.
        /// </summary>
        private void RenderButtons(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogButton>(16);
            builder.AddComponentParameter(17, StringTable.Get(-874727719), StringTable.Get(-874729252));
            builder.AddComponentParameter(18, StringTable.Get(-874729259), true);
            // Created with this as receiver, so the component re-renders after Close finishes.
            builder.AddComponentParameter(19, StringTable.Get(-874729275), EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.CloseComponent();
        }

        #endregion Methods
    }
}
