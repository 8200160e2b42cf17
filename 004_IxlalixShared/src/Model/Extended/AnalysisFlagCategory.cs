/*
 * Analysis flag categories, serialized through EnumConvertor. flag_all and unknown are lowercase
 * aliases that share the values of All and Undefined.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended;
[JsonConverter(typeof(Converters.EnumConvertor<AnalysisFlagCategory>))]
public enum AnalysisFlagCategory
    {
        All,
        Resource,
        Quality,
        Practice,
        Performance,
        Custom,
        Undefined,
        DataModel,
        Internal,
        Management,
        Miscellaneous,
        Visualisation,
        flag_all = All,
        unknown = Undefined
    }
