/*
 * Holds the Qlik engine's expression grammar definitions together with the engine version they
 * belong to.
 */
using Qlik.Engine;
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Extended
{
    public class ExpressionBNFMeta
    {
        public string QlikEngineVersion { get; set; }
        public List<BNFDef> Definitions { get; set; } = new();
    }
}
