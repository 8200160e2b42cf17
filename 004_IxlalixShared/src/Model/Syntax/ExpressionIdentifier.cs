/*
 * Describes one identifier found in an expression and works out what kind of thing it refers to.
 * IdentifierType checks a fixed list of system field names first, then a leading '=', and then the
 * kind of meta entity attached through IdentifierMetaId. Equals and GetHashCode use the same five
 * properties, so they stay consistent when instances are used as dictionary keys or in sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using Ixlalix.Shared.Model.Base;
using Dorretor.AST;

namespace Ixlalix.Shared.Model.Syntax;

public class ExpressionIdentifier
{
    public string Identifier { get; set; }
    public MetaId IdentifierMetaId { get; set; }
    public bool InSet { get; set; }
    public bool IsParameter { get; set; }
    public bool InLiteral { get; set; }
    public string FunctionName { get; set; }
    public string ParameterName { get; set; }

    public Type IdentifierType  
    {
        get
        {
            if (_systemFieldList.Contains(Identifier))
                return Type.SystemField;
            if (Identifier.StartsWith('='))
                return Type.Expression;
            // A null IdentifierMetaId or entity matches no typed case and falls through to Field.
            return (IdentifierMetaId?.MetaEntity) switch
            {
                IVariableMetaBase _ => Type.Variable,
                IMasterMeasureMetaBase _ => Type.Measure,
                IBookmarkMetaBase _ => Type.Bookmark,
                IStateMetaBase _ => Type.State,
                _ => Type.Field,
            };
        }
    }
    /// <summary>
    /// Contains uses exact, case-sensitive matching, so "$table" is not treated as a system field.
    /// </summary>
    private static readonly ReadOnlyCollection<string> _systemFieldList = new ReadOnlyCollection<string>(["$Table", "$Field", "$Fields", "$FieldNo", "$Rows"]);
    
    public Position Position { get; set; }

    /// <summary>
    /// InLiteral, ParameterName and Position play no part in equality, so identical identifiers at
    /// different positions compare equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is ExpressionIdentifier identifier &&
               Identifier == identifier.Identifier &&
               EqualityComparer<MetaId>.Default.Equals(IdentifierMetaId, identifier.IdentifierMetaId) &&
               InSet == identifier.InSet &&
               IsParameter == identifier.IsParameter &&
               FunctionName == identifier.FunctionName;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Identifier, IdentifierMetaId, InSet, IsParameter, FunctionName);
    }

    public enum Type
    {
        Field,
        Variable,
        Measure,
        Bookmark,
        State,
        SystemField,
        Expression,
        Name,
        Data_Edit_Table_Value,
        Data_Edit_Table_Old_Value,
        Const,
        dimension
    }
}
