/*
 * Expression metadata whose display names both come from Label, with MetaName prefixed by "Sheet".
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Syntax;

namespace Ixlalix.Shared.Model.Extended
{
    public class SheetExpressionMeta : ExpressionMetaBase, ISheetExpressionMetaBase
    {
        public override string MetaName => "Sheet: " + Label;
        public override string CommonName => Label;
    }
}
