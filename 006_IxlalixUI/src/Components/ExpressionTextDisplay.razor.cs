/*
 * Renders an expression's colored definition inline as raw markup inside a clickable code element.
 * The Expanded parameter picks the expanded or unexpanded form. A definition whose plain text
 * exceeds 200 characters is cut to about 200 visible characters and followed by a "..more" link.
 * Clicking either the code or the link calls the OnClick delegate with the current Expression and
 * Expanded values. Expression must be set before rendering, because the text helpers dereference
 * it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.ViewModels.Syntax;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components
{
    public class ExpressionTextDisplay : ComponentBase
    {
        private IParseableExpressionViewModel _expression;
        private bool _expanded;
        private Func<IParseableExpressionViewModel, bool, Task> _onClick;

        public ExpressionTextDisplay()
        {
        }

        // <summary>
        // Builds the render tree for the component.
        // </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            #region SourceCodeBlock: Blazor
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", "display:inline;");
            __builder.OpenElement(2, "code");
            __builder.AddAttribute(3, "style", "font-size:initial;");
            __builder.AddAttribute(4, "id", string.Empty);
            __builder.AddAttribute<MouseEventArgs>(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OnExpressionClick)));
            // Prevents the browser's default click action, so only the component callback runs.
            __builder.AddEventPreventDefaultAttribute(6, "onclick", true);
            // Length is measured on the plain Def text rather than the colored markup, so tags do
            // not count: a 250-character definition is cut, while a 200-character one is shown
            // whole.
            if (GetTextLength() > 200)
            {
                // The cut point is found in the colored markup so that the visible text stops near
                // 200 characters; when the helper returns -1, the first 200 markup characters are
                // used instead.
                int num = ViewUtil.IndexAfterClosingSpanForTextCount(GetColoredText(), 200);
                __builder.AddContent(7, (MarkupString)GetColoredText().Substring(0, (num == -1) ? 200 : num));
                // The code element is closed inside each branch so that the "..more" span sits
                // after it within the outer div. Both branches close it exactly once, which keeps
                // the final CloseElement matched to the div.
                __builder.CloseElement();
                __builder.OpenElement(8, "span");
                __builder.AddAttribute(9, "id", string.Empty);
                __builder.AddAttribute<MouseEventArgs>(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OnMoreClick)));
                __builder.AddEventPreventDefaultAttribute(11, "onclick", true);
                __builder.AddContent(12, "..more");
                __builder.CloseElement();
            }
            else
            {
                __builder.AddContent(13, (MarkupString)GetColoredText());
                __builder.CloseElement();
            }
            __builder.CloseElement();
            #endregion

        }

        // Parameters
        [Parameter]
        public IParseableExpressionViewModel Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                _expression = value;
            }
        }

        [Parameter]
        public bool Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                _expanded = value;
            }
        }

        // Parameter for the callback delegate which is invoked when clicking on the expression.
        [Parameter]
        public Func<IParseableExpressionViewModel, bool, Task> OnClick
        {
            get
            {
                return _onClick;
            }
            set
            {
                _onClick = value;
            }
        }

        // Private Helper Methods

        private string GetColoredText()
        {
            if (!Expanded)
                return Expression.DefColored;
            else
                return Expression.DefExpandedColored;
        }

        private int GetTextLength()
        {
            if (!Expanded)
                return Expression.Def.Length;
            else
                return Expression.DefExpanded.Length;
        }

        private async Task InvokeClickAsync(string text, List<ExpressionIdentifierViewModel> identifiers)
        {
            // OnClick has no default, so a click with no delegate supplied throws a
            // NullReferenceException; only Expression and Expanded are passed to the delegate.
            await OnClick(Expression, Expanded);
        }

        // Private Methods
        private async Task OnExpressionClick()
        {
            await InvokeClickAsync(GetColoredText(), Expression.ExpressionIdentifiers);
        }

        private async Task OnMoreClick()
        {
            // The "..more" link triggers the same callback as clicking the code, so the parent
            // decides how to respond.
            await InvokeClickAsync(GetColoredText(), Expression.ExpressionIdentifiers);
        }
    }
}
