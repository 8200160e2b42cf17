/*
 * Wraps a dimension view as an ExpressionViewModel with selection and validation flags, filling
 * the shared properties through Util.CopyProperties.
 */
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Shared.AppPatch;

public class SelectedDimensionView : ExpressionViewModel
{
    public bool Selected { get; set; }
    public bool StateIsValid { get; set; }
    public string StateValidationMessage { get; set; }

    public SelectedDimensionView(DimensionViewModel dimensionView)
    {
        Util.CopyProperties(dimensionView, this);
    }

    
    
}
