/*
 * Shows an AI explanation of the Expression parameter while it streams in, or a static notice when
 * the injected OpenAI service reports it is disabled. On initialization the component requests the
 * explanation once, at temperature 0.0. Each streamed chunk is appended to _explanation, and the
 * component re-renders after every chunk. _isGenerating keeps the Syncfusion spinner visible and
 * the text hidden until the first chunk or an error arrives.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.UI.Service;

namespace Ixlalix.UI.Components
{
    public class ExpressionExplainer : ComponentBase
    {
        private bool _isGenerating;
        private IOpenAIService _openAIService;
        private string _expression = string.Empty;
        private string _explanation = string.Empty;

        public ExpressionExplainer()
        {
        }

        // <summary>
        // Builds the render tree for the component.
        // </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            #region SourceCodeBlock: Blazor
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "expression-explainer");
            // IsEnabled is read on every render. The notice in the else branch says the AI
            // explanation feature is unavailable because it is not turned on in the AI settings.
            if (OpenAIService.IsEnabled)
            {
                __builder.OpenElement(2, "div");
                __builder.OpenComponent<global::Syncfusion.Blazor.Spinner.SfSpinner>(3);
                __builder.AddComponentParameter(4, "CssClass", (object)"mb-2");
                __builder.AddComponentParameter(5, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_isGenerating));
                // Visible and VisibleChanged bind the spinner to _isGenerating in both directions,
                // and SetGenerating writes back any change the spinner reports.
                __builder.AddComponentParameter(6, "VisibleChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool>>(EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, new Action<bool>(SetGenerating), _isGenerating))));
                __builder.CloseComponent();
                __builder.CloseElement();
                // The explanation div is left out while generating, so nothing shows before the
                // first chunk.
                if (!_isGenerating)
                {
                    __builder.OpenElement(7, "div");
                    __builder.AddContent(8, _explanation);
                    __builder.CloseElement();
                }
            }
            else
                __builder.AddMarkupContent(9, "<div \r\n            title='您没有开启了[AI设置]中的[AI功能]，因此[AI解释]功能不可用，如果您想免费获取限量额度请在[AI设置]中点击[获取限量额度]并联系管理员'>\r\n            <span class=\"glyphicon glyphicon-warning-sign\">您没有开启了[AI设置]中的[AI功能]，因此[AI解释]功能不可用，如果您想获取限量额度请在[AI设置]中点击[获取限量额度]并联系管理员</span>\r\n                        </div>");
            __builder.CloseElement();
            #endregion

        }

        // Parameters
        [Parameter]
        public string Expression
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

        // Component Lifecycle

        protected override async Task OnInitializedAsync()
        {
            // OnInitializedAsync runs once per component instance, so a later change to Expression
            // alone does not start a new request.
            await GenerateExplanationAsync(temperature: 0.0);
        }

        private async Task GenerateExplanationAsync(double temperature)
        {
            try
            {
                _explanation = string.Empty;
                _isGenerating = true;
                await foreach (var result in OpenAIService.ExplainExpressionEnumerableAsync(Expression, temperature))
                {
                    // Each streamed result carries a fragment in its first choice's delta; for
                    // example, fragments "x +" then " 1" build "x + 1".
                    _explanation += result.Choices[0].Delta.Content;
                    // The flag is cleared on the first chunk rather than at the end, so the
                    // spinner disappears as soon as text starts arriving.
                    _isGenerating = false;
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                // The exception message replaces any partial text, and hiding the spinner makes
                // the message visible.
                _explanation = ex.Message;
                _isGenerating = false;
                StateHasChanged();
            }
        }

        // Injected Services
        [Inject]
        private IOpenAIService OpenAIService
        {
            get
            {
                return _openAIService;
            }
            set
            {
                _openAIService = value;
            }
        }

        // Private Methods

        private void SetGenerating(bool value)
        {
            _isGenerating = value;
        }
    }
}
