using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Product;
using Syncfusion.Blazor.Popups;
using System;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components.Dialogs
{
	/// <summary>
	/// Renders a dialog that displays information about program versions and checks for updates.
	/// </summary>
	public class CheckUpdatesDialog : ComponentBase
	{
		#region Fields

		private bool initialized;

		private SfDialog dialog;

		/// <summary>
		/// Gets or sets a flag to determine if contents are currently visible or not.
		/// </summary>
		private bool isVisible = false;

		/// <summary>
		/// Gets or sets information about whether or not an update is available for the program.
		/// </summary>
		private UpdateVersionInfo versionInfo;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Builds the dialog and its contents.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<SfDialog>(0);
			builder.AddComponentParameter(1, StringTable.Get(-874727585), StringTable.Get(-874719100));
			builder.AddComponentParameter(2, StringTable.Get(-874727609), StringTable.Get(-874719106));
			builder.AddComponentParameter(3, StringTable.Get(-874727640), true);
			builder.AddComponentParameter(4, StringTable.Get(-874727660), true);
			builder.AddComponentParameter(5, StringTable.Get(-874728883), isVisible);
			builder.AddAttribute(6, StringTable.Get(-874725807), (RenderFragment)RenderDialogContent);
			// The SfDialog instance is captured only once it has rendered, so dialog stays null
			// before the first render.
			builder.AddComponentReferenceCapture(57, component => dialog = (SfDialog)component);
			builder.CloseComponent();
		}

		/// <summary>
		/// Opens the dialog.
		/// </summary>
		public async Task Open()
		{
			// Update information is fetched only on the first Open. Later opens reuse the same
			// result, so reopening does not check again.
			if (!initialized)
			{
				initialized = true;

				// Get the update information
				versionInfo = new UpdateVersionInfo();
			}

			// Make it visible
			isVisible = true;
			// Open is called from outside the render cycle, so a render is requested explicitly or
			// the change to isVisible would not be shown.
			StateHasChanged();
		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		public async Task Close()
		{
			isVisible = false;
		}

		/// <summary>
		/// Builds the header, body and buttons of the dialog.
		/// </summary>
		private void RenderDialogContent(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DialogTemplates>(7);
			builder.AddAttribute(8, StringTable.Get(-874729500), (RenderFragment)(header => header.AddContent(9, StringTable.Get(-874719068))));
			builder.AddAttribute(10, StringTable.Get(-874727719), (RenderFragment)RenderUpdateStatus);
			builder.CloseComponent();

			builder.AddMarkupContent(50, StringTable.Get(-874733268));

			builder.OpenComponent<DialogButtons>(51);
			builder.AddAttribute(52, StringTable.Get(-874725807), (RenderFragment)RenderButtons);
			builder.CloseComponent();
		}

		/// <summary>
		/// Builds the body of the dialog from the update information.
		/// </summary>
		private void RenderUpdateStatus(RenderTreeBuilder builder)
		{
			// Nothing has been retrieved yet
			if (!initialized)
			{
				// Until the first Open, versionInfo has not been created, so only this placeholder
				// is shown.
				builder.AddMarkupContent(11, StringTable.Get(-874719120));
				return;
			}

			// An error message takes precedence over the version flags. versionInfo is set
			// together with initialized, so it is not null past the check above.
			if (!string.IsNullOrEmpty(versionInfo?.ErrorMessage))
			{
				// The check for updates failed
				builder.OpenElement(12, StringTable.Get(-874726724));
				builder.AddAttribute(13, StringTable.Get(-874726982), StringTable.Get(-874729188));
				builder.AddContent(14, versionInfo.ErrorMessage);
				builder.CloseElement();
			}
			else if (versionInfo.IsNewVersion)
			{
				// IsNewVersion is tested before IsNewBuild, so when both are set only the
				// new-version notice is shown. This notice uses sequence numbers 15 to 30, which
				// leaves 31 free for the next branch.
				RenderUpdateNotice(builder, 15, StringTable.Get(-874719165), StringTable.Get(-874718215), StringTable.Get(-874727537));
			}
			else if (versionInfo.IsNewBuild)
			{
				// This notice uses sequence numbers 31 to 46, which ends just below the 47 used by
				// the final branch.
				RenderUpdateNotice(builder, 31, StringTable.Get(-874718499), StringTable.Get(-874718514), StringTable.Get(-874718602));
			}
			else
			{
				// No update is available
				builder.OpenElement(47, StringTable.Get(-874729926));
				builder.AddContent(48, StringTable.Get(-874718644));
				// The extra text is added only when the installed program is not reported as the
				// current version.
				builder.AddContent(49, versionInfo.IsCurrentVersion ? string.Empty : StringTable.Get(-874718700));
				builder.CloseElement();
			}
		}

		/// <summary>
		/// Builds the notice about an available update, with a link to the download page.
		/// </summary>
		private void RenderUpdateNotice(RenderTreeBuilder builder, int sequence, string headingPrefix, string description, string closingText)
		{
			// Sequence numbers run from sequence to sequence + 15, which is 16 values. For
			// example, a start of 15 uses 15 to 30, so callers must space their starts at least 16
			// apart.
			builder.OpenElement(sequence, StringTable.Get(-874729926));
			builder.AddContent(sequence + 1, headingPrefix + versionInfo.Version + StringTable.Get(-874719186));
			builder.CloseElement();

			builder.OpenElement(sequence + 2, StringTable.Get(-874727064));
			builder.AddContent(sequence + 3, StringTable.Get(-874719206));
			// Shows the installed version next to the available one.
			builder.AddContent(sequence + 4, ProductInfo.Version);
			builder.CloseElement();

			builder.AddMarkupContent(sequence + 5, StringTable.Get(-874729069));
			builder.AddMarkupContent(sequence + 6, description);

			builder.OpenElement(sequence + 7, StringTable.Get(-874726976));
			builder.AddAttribute(sequence + 8, StringTable.Get(-874726982), StringTable.Get(-874737825));
			builder.OpenElement(sequence + 9, StringTable.Get(-874727064));
			builder.OpenElement(sequence + 10, StringTable.Get(-874726729));
			builder.AddAttribute(sequence + 11, StringTable.Get(-874726822), ProductInfo.HelpSite + StringTable.Get(-874718320));
			builder.AddAttribute(sequence + 12, StringTable.Get(-874718341), StringTable.Get(-874718360));
			builder.AddContent(sequence + 13, StringTable.Get(-874718371));
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(sequence + 14, closingText);
			builder.AddMarkupContent(sequence + 15, StringTable.Get(-874718390));
			builder.CloseElement();
		}

		/// <summary>
		/// Builds the button that closes the dialog.
		/// </summary>
		private void RenderButtons(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DialogButton>(53);
			builder.AddComponentParameter(54, StringTable.Get(-874727719), StringTable.Get(-874729252));
			builder.AddComponentParameter(55, StringTable.Get(-874729259), true);
			// The button hides the dialog by clearing isVisible through Close.
			builder.AddComponentParameter(56, StringTable.Get(-874729275), EventCallback.Factory.Create<MouseEventArgs>(this, Close));
			builder.CloseComponent();
		}

		#endregion Methods
	}
}
