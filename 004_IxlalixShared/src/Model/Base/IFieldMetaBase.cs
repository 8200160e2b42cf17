/*
 * Field meta data on top of IMetaBase. It covers cardinality, the hidden, system,
 * always-one-selected and definition-only flags, tags, byte size, a comment, source tables and
 * derived field names. Type information comes from the Qlik.Engine types NxDimensionType and
 * FieldAttributes.
 */
using System.Collections.Generic;
using Qlik.Engine;

namespace Ixlalix.Shared.Model.Base
{
    public interface IFieldMetaBase : IMetaBase
    {
        string Name { get; set; } 
        long Cardinal { get; set; }
        bool IsHidden { get; set; }
        bool IsSystem { get; set; }
        bool AlwaysOneSelected { get; set; }
        bool IsDefinitionOnly { get; set; }
        IEnumerable<string> Tags { get; set; }
        long ByteSize { get; set; }
        string Comment { get; set; }
        IEnumerable<string> SrcTables { get; set; }
        IEnumerable<string> DerivedFieldNames { get; set; }
        bool IsNumeric { get; set; }
        NxDimensionType NxDimensionType { get; set; }
        /// <summary>
        /// NumFormat is typed as Qlik.Engine FieldAttributes, not as a format string.
        /// </summary>
        FieldAttributes NumFormat { get; set; }
    }
}
