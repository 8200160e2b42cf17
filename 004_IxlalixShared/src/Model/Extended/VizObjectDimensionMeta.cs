/*
 * Dimension of a visualization, adding no members to DimensionMetaBase and its interface.
 */
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Extended
{
    public class VizObjectDimensionMeta : DimensionMetaBase, IVizObjectDimensionMetaBase
    {
    }
}
