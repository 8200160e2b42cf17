/*
 * Wraps an expression view with selection and validation flags, filling the inherited properties
 * from the given view through Util.CopyProperties.
 */
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Shared.AppPatch;

public class SelectedExpressionView : ExpressionViewModel
{
    public bool Selected { get; set; }
    public bool StateIsValid { get; set; }
    public string StateValidationMessage { get; set; }

    public SelectedExpressionView(ExpressionViewModel expressionView)
    {
        Util.CopyProperties(expressionView, this);
    }
}
