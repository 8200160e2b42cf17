/*
 * Extends the base visualization view model with full dimension and expression view models, both
 * left out of generated fields.
 */
using System.ComponentModel.DataAnnotations;


namespace Ixlalix.Shared.ViewModels;

public class VizObjectDeepViewModel : VizObjectBaseViewModel
{
    [Display(AutoGenerateField = false)]
    public IEnumerable<DimensionViewModel> Dimensions { get; set; }

    [Display(AutoGenerateField = false)]
    public IEnumerable<ExpressionViewModel> Expressions { get; set; }
}
