/*
 * Adds mini dimension and expression lists and child visualizations to the base view model, all
 * kept out of generated fields.
 */
using System.ComponentModel.DataAnnotations;


namespace Ixlalix.Shared.ViewModels;

public class VizObjectViewModel : VizObjectBaseViewModel
{
    [Display(AutoGenerateField = false)]
    public IEnumerable<DimensionMiniViewModel> Dimensions { get; set; }

    [Display(AutoGenerateField = false)]
    public IEnumerable<ExpressionMiniViewModel> Expressions { get; set; }

    [Display(AutoGenerateField = false)]
    public IEnumerable<VizObjectMiniViewModel> ChildVisualizations { get; set; }
}
