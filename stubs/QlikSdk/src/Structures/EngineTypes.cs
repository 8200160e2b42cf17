// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// Engine enums (serialised with their engine names) and the hand-written parts of some structures.
using System.Runtime.Serialization;

namespace Qlik.Engine
{
    public enum NxPatchOperationType
    {
        [EnumMember(Value = "add")] Add,
        [EnumMember(Value = "remove")] Remove,
        [EnumMember(Value = "replace")] Replace
    }

    public enum NxGrpType
    {
        [EnumMember(Value = "N")] GRP_NX_NONE,
        [EnumMember(Value = "H")] GRP_NX_HIEARCHY,
        [EnumMember(Value = "C")] GRP_NX_COLLECTION
    }

    public enum KeyType
    {
        NOT_KEY,
        ANY_KEY,
        PRIMARY_KEY,
        PERFECT_KEY
    }

    public enum NxDimensionType
    {
        [EnumMember(Value = "D")] NxDimTypeDiscrete,
        [EnumMember(Value = "N")] NxDimTypeNumeric,
        [EnumMember(Value = "T")] NxDimTypeTime
    }

    public enum FieldAttrType
    {
        [EnumMember(Value = "U")] UNKNOWN,
        [EnumMember(Value = "A")] ASCII,
        [EnumMember(Value = "I")] INTEGER,
        [EnumMember(Value = "R")] REAL,
        [EnumMember(Value = "F")] FIX,
        [EnumMember(Value = "M")] MONEY,
        [EnumMember(Value = "D")] DATE,
        [EnumMember(Value = "T")] TIME,
        [EnumMember(Value = "TS")] TIMESTAMP,
        [EnumMember(Value = "IV")] INTERVAL
    }

    public interface IBNFDef
    {
        string Name { get; }
        bool QvFunc { get; }
        bool AggrFunc { get; }
        bool BnfLiteral { get; }
    }

    public partial class GenericObjectProperties
    {
        /// <summary>Sets a property and returns these properties (fluent).</summary>
        public new GenericObjectProperties Set(string path, object value)
        {
            base.Set(path, value);
            return this;
        }
    }
}
