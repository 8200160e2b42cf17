using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.ViewModels.Syntax;
using Ixlalix.UI.Resources.Pages.Tools;
using Syncfusion.Blazor.Popups;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components.Dialogs
{
	/// <summary>
	/// Renders a dialog that consists of a Expression breakdown
	/// </summary>
	public class ExpressionDecoderDialog : ComponentBase
	{
		#region Fields

		private bool modal;
		private SfDialog Dialog;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets or sets the expression being decoded
		/// </summary>
		[Parameter]
		public string Expression
		{
			get; set;
		} = string.Empty;
		/// <summary>
		/// Gets or sets information about any errors parsing the expression
		/// </summary>
		[Parameter]
		public string CheckMessage
		{
			get; set;
		} = string.Empty;
		/// <summary>
		/// Gets or sets a flag to indicate whether or not this is a modal dialog
		/// </summary>
		[Parameter]
		public bool Modal
		{
			get
			{
				return modal;
			}
			set
			{
				modal = value;
			}
		}
		/// <summary>
		/// Gets or sets whether or not the dialog is visible
		/// </summary>
		[Parameter]
		public bool Visible
		{
			get; set;
		} = true;
		/// <summary>
		/// Gets or sets the parsed Expression information
		/// </summary>
		[Parameter]
		public List<ExpressionIdentifierViewModel> NameLookup
		{
			get; set;
		}
		/// <summary>
		/// Gets or sets the calculated complexity score for the expression
		/// </summary>
		[Parameter]
		public string ComplexityScore
		{
			get; set;
		} = string.Empty;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Builds the dialog and its contents.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<SfDialog>(0);
			builder.AddComponentParameter(1, StringTable.Get(-874728883), false);
			builder.AddComponentParameter(2, StringTable.Get(-874734174), true);
			builder.AddComponentParameter(3, StringTable.Get(-874727640), true);
			builder.AddComponentParameter(4, StringTable.Get(-874727670), true);
			// Modal is read at each render, so a change to the parameter takes effect on the next
			// render.
			builder.AddComponentParameter(5, StringTable.Get(-874727660), Modal);
			builder.AddComponentParameter(6, StringTable.Get(-874729500), PageExpressionDecoder.PageHeading);
			builder.AddAttribute(7, StringTable.Get(-874725807), (RenderFragment)RenderDialogContent);
			// Dialog is null until the component has rendered. Calling ShowAsync before that
			// throws a NullReferenceException.
			builder.AddComponentReferenceCapture(19, component => Dialog = (SfDialog)component);
			builder.CloseComponent();
		}

		/// <summary>
		/// Makes the Expression Decoder Dialog visible
		/// </summary>
		public async Task ShowAsync()
		{
			// Open the dialog
			await Dialog.ShowAsync(true);
		}

		/// <summary>
		/// Builds the position, any parsing message and the expression breakdown.
		/// </summary>
		private void RenderDialogContent(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DialogPositionData>(8);
			builder.AddComponentParameter(9, StringTable.Get(-874727746), StringTable.Get(-874726605));
			builder.AddComponentParameter(10, StringTable.Get(-874727768), StringTable.Get(-874726605));
			builder.CloseComponent();

			// Show the parsing message, if any
			if (CheckMessage.Trim().Length > 0)
			{
				builder.AddMarkupContent(11, StringTable.Get(-874718708));
				builder.OpenElement(12, StringTable.Get(-874726724));
				builder.AddAttribute(13, StringTable.Get(-874726982), StringTable.Get(-874719780));
				builder.AddContent(14, CheckMessage);
				builder.CloseElement();
			}

			builder.OpenComponent<ExpressionDecoder>(15);
			builder.AddComponentParameter(16, StringTable.Get(-874719805), Expression);
			// NameLookup has no default and is passed on as it is, so it may be null here.
			builder.AddComponentParameter(17, StringTable.Get(-874719828), NameLookup);
			builder.AddComponentParameter(18, StringTable.Get(-874719843), ComplexityScore);
			builder.CloseComponent();
		}

		#endregion Methods
	}
}
