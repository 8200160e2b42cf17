/*
 * Shows an analysis score in a dialog, either at its default place or at a given point, and keeps
 * a visibility flag in step with the dialog.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Model.Extended;
using Syncfusion.Blazor.Popups;

namespace Ixlalix.UI.Components.Dialogs;

public partial class AnalysisScoreBreakdownTableDialog
{
    [Parameter]
    public AnalysisScore Score { get; set; }

    SfDialog dialog;
    string posX = "", posY = "";
    bool popupVisible;

    public async Task ShowAtAsync(double x, double y, AnalysisScore score)
    {
        // The left edge sits 600 left of the click, so x 900 gives posX "300".
        posX = (x - 600).ToString();
        posY = y.ToString();

        await ShowAsync(score);
    }

    public async Task ShowAsync(AnalysisScore score)
    {
        Score = score;
        popupVisible = true;

        await dialog.ShowAsync();
    }

    public async Task HideAsync()
    {
        popupVisible = false;

        await dialog.HideAsync();
    }

    public async Task OnDialogClose()
    {
        // Clears the flag when the dialog closes without HideAsync being called.
        popupVisible = false;
    }
}
