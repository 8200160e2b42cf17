/*
 * Renders a grid column header as a span whose text is Label or, when Label is null, the resource
 * string BaseKey + "_Label". When the resource lookup for BaseKey + "_Description" returns
 * anything other than that key text, the span is wrapped in an SfTooltip showing the description.
 * The tooltip position and the icon classes both come from TextAlign. Text, IxlalixResourceKey and
 * Resource write into the same backing properties, so if more than one is passed, the later
 * assignment overwrites the earlier.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components
{
    public class IxlalixGridHeader : ComponentBase
    {
        [Parameter]
        public string? BaseKey { get; set; }

        [Parameter]
        public string? CssClass { get; set; }

        [Parameter]
        public string TextAlign { get; set; } = "left";

        [Parameter]
        public string? Label { get; set; }

        // Callers pass the text as Text and the key as IxlalixResourceKey or Resource.
        [Parameter] public string? Text { get => Label; set => Label = value; }
        [Parameter] public string? IxlalixResourceKey { get => BaseKey; set => BaseKey = value; }
        [Parameter] public string? Resource { get => BaseKey; set => BaseKey = value; }

        private string GetTextAlignClass()
        {
            // Lowercasing makes the parameter case-insensitive, so a TextAlign of "Center" yields
            // "text-center".
            return "text-" + TextAlign.ToLower();
        }

        protected override async Task OnInitializedAsync()
        {
            await Task.CompletedTask;
        }

        private bool HasTooltip()
        {
            // Builds the key by plain concatenation, so a BaseKey of "Name" looks up
            // "Name_Description" and a null BaseKey looks up "_Description". The tooltip is shown
            // whenever the lookup result differs from that key string.
            return Ixlalix.Shared.Resources.MetaPropertyResources.ResourceManager.GetString(BaseKey + "_Description") != BaseKey + "_Description";
        }

        private Position GetTooltipPosition()
        {
            // Any value other than left, right or center falls back to BottomLeft.
            return TextAlign.ToLower() switch
            {
                "left" => Position.BottomLeft,
                "right" => Position.BottomRight,
                "center" => Position.BottomCenter,
                _ => Position.BottomLeft
            };
        }

        private string GetTooltipIcon()
        {
            // Only left and right get info-icon classes. Center and unknown values get no icon.
            return TextAlign.ToLower() switch
            {
                "left" => "bi bi-info-circle fst-normal",
                "right" => "bi bi-info-circle-fill fst-normal",
                "center" => string.Empty,
                _ => string.Empty
            };
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (HasTooltip())
            {
                builder.OpenComponent<SfTooltip>(0);
                builder.AddComponentParameter(1, "CssClass", "grid-header-tooltip");
                builder.AddComponentParameter(2, "Content", Ixlalix.Shared.Resources.MetaPropertyResources.ResourceManager.GetString(BaseKey + "_Description"));
                builder.AddComponentParameter(3, "Position", GetTooltipPosition());
                // Sequence numbers 5 to 8 inside the fragment continue on from the outer numbers
                // and never repeat them, so the renderer can diff each branch separately.
                builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(5, "span");
                    content.AddAttribute(6, "style", "cursor: help");
                    content.AddAttribute(7, "class", "grid-header " + GetTextAlignClass() + " " + GetTooltipIcon() + " " + CssClass);
                    // A non-null Label always wins. The _Label resource is read only when Label is
                    // null.
                    content.AddContent(8, Label ?? Ixlalix.Shared.Resources.MetaPropertyResources.ResourceManager.GetString(BaseKey + "_Label"));
                    content.CloseElement();
                }));
                builder.CloseComponent();
                // Returning here keeps the plain span below from also being rendered.
                return;
            }
            builder.OpenElement(9, "span");
            // This branch has no tooltip, so it leaves out the icon class and the help cursor.
            builder.AddAttribute(10, "class", "grid-header " + GetTextAlignClass() + " " + CssClass);
            builder.AddContent(11, Label ?? Ixlalix.Shared.Resources.MetaPropertyResources.ResourceManager.GetString(BaseKey + "_Label"));
            builder.CloseElement();
        }
    }
}
