// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// Generated structure views over engine JSON (see AbstractStructure): each property reads/writes its q-name.
using Qlik.Engine;
using StjSerialization = System.Text.Json.Serialization;

namespace Qlik.Sense.Client.Visualizations
{
    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class ListboxListObject : AbstractStructure
    {
        public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }
        public Size Size { get => Get<Size>("qSize"); set => Set("qSize", value); }
        public NxDimensionInfo DimensionInfo { get => Get<NxDimensionInfo>("qDimensionInfo"); set => Set("qDimensionInfo", value); }
    }

}

namespace Qlik.Sense.Client.Visualizations
{
    /// <summary>Dimension grouping as the engine writes it in qDim/qGrouping (compared with the stored grouping text).</summary>
    public static class DimensionGrouping
    {
        public const string N = "N";
        public const string H = "H";
        public const string C = "C";
    }
}
