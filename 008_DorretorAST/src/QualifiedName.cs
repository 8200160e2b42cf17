/*
 * An element-set node made of a required Name and an optional SetIdentifier. Both are adopted by
 * the constructor, and name must not be null because its Parent is set. Equality compares the
 * identifier and then the name, so an unqualified name differs from the same name with an
 * identifier.
 */
using System;
using System.Collections.Generic;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public class QualifiedName : ElementSet
    {
        public QualifiedName(Name name, SetIdentifier setIdentifier = null, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            name.Parent = this;
            if (setIdentifier != null)
            {
                setIdentifier.Parent = this;
            }
            Name = name;
            SetIdentifier = setIdentifier;
        }

        public SetIdentifier SetIdentifier { get; }
        public Name Name { get; }
        public override bool Equals(object obj)
        {
            // EqualityComparer treats two null identifiers as equal, so two unqualified names are
            // compared by Name alone.
            return obj is QualifiedName name && (EqualityComparer<SetIdentifier>.Default.Equals(SetIdentifier, name?.SetIdentifier) && EqualityComparer<Name>.Default.Equals(Name, name.Name));
        }
        protected override int ComputeHashCode()
        {
            // The hash starts from the identifier, which contributes 0 when absent, and then folds
            // in the name.
            return (-1424116402 + EqualityComparer<SetIdentifier>.Default.GetHashCode(SetIdentifier)) * -1521134295 + EqualityComparer<Name>.Default.GetHashCode(Name);
        }

        public static bool operator ==(QualifiedName left, QualifiedName right)
        {
            return EqualityComparer<QualifiedName>.Default.Equals(left, right);
        }

        public static bool operator !=(QualifiedName left, QualifiedName right)
        {
            return !(left == right);
        }
    }
}
