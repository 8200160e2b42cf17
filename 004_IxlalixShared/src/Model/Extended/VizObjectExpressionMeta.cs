/*
 * Expression of a visualization, with no members beyond ExpressionMetaBase.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class VizObjectExpressionMeta : ExpressionMetaBase, IVizObjectExpressionMetaBase
    {

    }
}
