/*
 * Pairs a function name, empty by default, with its use count; UseCount carries a display name and
 * the "FlagDetail" group.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Service.ViewModels.Export;

public class ExportFunctionViewModel : ExportBaseViewModel
{
    private string _name = string.Empty;

    private int _useCount;

    public string Name { get => _name; set => _name = value; }

    [Display(Name = "Use Count", GroupName = "FlagDetail")]
    public int UseCount { get => _useCount; set => _useCount = value; }
}
