/*
 * A lighter visualization view model built directly on MetaBaseViewModel rather than
 * VizObjectBaseViewModel, carrying only id, type, title, name, size, calc time and mini dimension
 * and expression lists.
 */
using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Extensions;


namespace Ixlalix.Shared.ViewModels;

public class VizObjectMiniViewModel : MetaBaseViewModel
{
    [DisplayFormatExt(SheetId = "SheetId")]
    public string Id { get; set; } = "";

    /// <summary>
    /// Nullable here, unlike the bool in VizObjectBaseViewModel, so an unknown value can stay null.
    /// </summary>
    public bool? IsMasterVisualization { get; set; }


    [Display(GroupName = "FlagDetail")]
    public int NumOfColumns { get; set; } = -1;

    [Display(GroupName = "FlagDetail")]
    public int NumOfRows { get; set; } = -1;

    [Display(GroupName = "FlagDetail")]
    [DisplayFormat(DataFormatString = "N3")]
    public double CalcTime { get; set; }

    [Display(AutoGenerateField = false)]
    public IEnumerable<DimensionMiniViewModel>  Dimensions { get; set; }

    [Display(AutoGenerateField = false)]
    public IEnumerable<ExpressionMiniViewModel>  Expressions { get; set; }

    public string Type { get; set; } = "";
    public string Title { get; set; } = "";
    public string Name {get; set; }
}
