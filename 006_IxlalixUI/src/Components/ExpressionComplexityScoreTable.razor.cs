/*
 * Holds the state behind a popup dialog that shows an expression complexity score: callers open it
 * at a shifted position or as it is, hide it, and an open flag is kept in step with each call.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.ViewModels;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using System;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.UI.Components.Help;


namespace Ixlalix.UI.Components;


public partial class ExpressionComplexityScoreTable
{
    [Parameter]
    public ExpressionComplexityScoreViewModel? Score { get; set; }

    [Parameter]
    public string Sample { get; set; } = "Sum(VM_DailyTransactions.Amount)/(Avg(VM_DailyTransactions.Amount)*Only(VM_DailyTransactions.InitialLoadDataTimestamp))";

    private SfDialog? _sfDialog;
    private bool IsDialogOpen = false;

    private string _DialogPositionX = String.Empty;
    private string _DialogPositionY = String.Empty;

    /// <summary>
    /// The x value is moved left by 1000 before it is stored, so x = 1200 gives "200"; y is kept as
    /// given.
    /// </summary>
    public async Task ShowAtAsync(double x, double y)
    {
        // Adjust position for dialog width
        _DialogPositionX = (x - 1000).ToString();
        _DialogPositionY = y.ToString();

        await ShowAsync();
    }

    public async Task ShowAsync()
    {
        IsDialogOpen = true;
        // The dialog field must be assigned before this runs, or the null-forgiving access throws.
        await _sfDialog!.ShowAsync();
    }

    public async Task HideAsync()
    {
        IsDialogOpen = false;
        await _sfDialog!.HideAsync();
    }

    /// <summary>
    /// Only clears the open flag and does not call the dialog's hide method.
    /// </summary>
    public async Task OnDialogClose()
    {
        IsDialogOpen = false;
    }
}
