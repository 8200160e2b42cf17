using System;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

/// <summary>
/// UI projection of a collector error for mid-run error displays.
/// </summary>
public class CollectorErrorViewModel
{
    public DateTime ErrorTime { get; set; }
    [Display(Name = "Error Object")]
    public object ErrorObjectName { get; set; } = "";
    [Display(Name = "Error Message")]
    public string ErrorMessage { get; set; } = "";
    [Display(Name = "Call Site")]
    public string CallerMemberName { get; set; } = "";
}
