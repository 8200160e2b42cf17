/*
 * Renders a single flag's status-note history as a table, newest first. Each row shows the
 * timestamp, the user, the status change with an icon keyed on its first line, and the note text.
 * Nothing at all is rendered when Flag is null or has no notes.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Components;

/// <summary>
/// Receives its flag only through the Flag parameter and keeps no state of its own.
/// </summary>
public class FlagStatusHistory : ComponentBase
{
    [Parameter]
    public AnalysisFlagViewModel Flag { get; set; }
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The property pattern fails when either Flag or StatusNotes is null, as well as when the
        // list is empty.
        if (this.Flag is { StatusNotes.Count: > 0 })
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "tabindex", -1);
            __builder.AddMarkupContent(2, "\r\n    \r\n    ");
            __builder.OpenElement(3, "table");
            __builder.AddAttribute(4, "class", "history-table");
            __builder.AddMarkupContent(5, "\r\n            \r\n        ");
            __builder.OpenElement(6, "tbody");
            // The LINQ ordering yields a sorted sequence and leaves Flag.StatusNotes in its own
            // order. The sequence numbers stay fixed per loop pass, as Blazor's diffing expects.
            foreach (var note in this.Flag.StatusNotes.OrderByDescending(n => n.Timestamp))
            {
                __builder.OpenElement(7, "tr");
                __builder.OpenElement(8, "td");
                __builder.AddContent(9, note.Timestamp.ToString("yyyy-MM-dd HH:mm"));
                __builder.CloseElement();
                __builder.AddMarkupContent(10, "\r\n                \r\n                ");
                __builder.OpenElement(11, "td");
                __builder.AddContent(12, note.Username);
                __builder.CloseElement();
                __builder.AddMarkupContent(13, "\r\n                \r\n                ");
                __builder.OpenElement(14, "td");
                __builder.AddAttribute(15, "class", "text-nowrap");
                // Uses the same first-line rule as the notes grid, so "Ignored\nduplicate" picks
                // the warning icon while the cell still shows both lines.
                var targetStatus = note.StatusChange?.Split('\n')[0];
                switch (targetStatus)
                {
                    case "Ignored":
                        __builder.AddMarkupContent(16, "<MudIcon Icon=\"@Icons.Material.Filled.NotificationsOff\" Color=\"Color.Transparent\" Class=\"icon-warning\" />");
                        break;
                    case "NotApplicable":
                        __builder.AddMarkupContent(17, "<MudIcon Icon=\"@Icons.Material.Filled.WorkOff\" Color=\"Color.Transparent\" Class=\"icon-warning\" />");
                        break;
                    case "Solved":
                        __builder.AddMarkupContent(18, "<MudIcon Icon=\"@Icons.Material.Filled.Check\" Color=\"Color.Transparent\" Class=\"icon-success\" />");
                        break;
                    case "Soft":
                        __builder.AddMarkupContent(19, "<MudIcon Icon=\"@Icons.Material.Filled.BookmarkAdded\" Color=\"Color.Transparent\" Class=\"icon-info\" />");
                        break;
                }
                __builder.AddContent(20, note.StatusChange);
                __builder.CloseElement();
                __builder.AddMarkupContent(21, "\r\n                \r\n                ");
                __builder.OpenElement(22, "td");
                __builder.AddContent(23, note.Note);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
