/*
 * Element-set node built from a required id plus an optional name, set expression and qualified
 * name, each adopted as a child. Two instances are equal when all four parts are equal, and the
 * hash folds the same four parts in that order.
 */
using System;
using System.Collections.Generic;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public class ElementFunction : ElementSet
    {
        /// Constructors.
        public ElementFunction(QlikId id, Name name = null, SetExpression setExpression = null, QualifiedName qualifiedName = null, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        {
            id.Parent = this;
            if (name != null) 
            {
                name.Parent = this;
            }
            if (setExpression != null) 
            {
                setExpression.Parent = this;
            }
            if (qualifiedName != null) 
            {
                qualifiedName.Parent = this;
            }
            Id = id;
            Name = name;
            SetExpression = setExpression;
            QualifiedName = qualifiedName;
        }

        public QlikId Id { get; private set; }

        public Name Name { get; private set; }

        public SetExpression SetExpression { get; private set; }

        public QualifiedName QualifiedName { get; private set; }

        public override bool Equals(object obj)
        {
            // Compares the four parts with the default comparers, which treat two nulls as equal
            // and a null against a value as unequal. Position and parent are ignored.
            return obj is ElementFunction other
                && EqualityComparer<QlikId>.Default.Equals(Id, other.Id)
                && EqualityComparer<Name>.Default.Equals(Name, other.Name)
                && EqualityComparer<SetExpression>.Default.Equals(SetExpression, other.SetExpression)
                && EqualityComparer<QualifiedName>.Default.Equals(QualifiedName, other.QualifiedName);
        }

        protected override int ComputeHashCode()
        {
            // The default comparer gives 0 for a null part, so a missing name still moves the
            // running hash forward by the multiplier.
            int hashCode = -283163379 + EqualityComparer<QlikId>.Default.GetHashCode(Id);
            hashCode = hashCode * -1521134295 + EqualityComparer<Name>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + EqualityComparer<SetExpression>.Default.GetHashCode(SetExpression);
            hashCode = hashCode * -1521134295 + EqualityComparer<QualifiedName>.Default.GetHashCode(QualifiedName);
            return hashCode;
        }

        public static bool operator ==(ElementFunction left, ElementFunction right)
        {
            return EqualityComparer<ElementFunction>.Default.Equals(left, right);
        }

        public static bool operator !=(ElementFunction left, ElementFunction right)
        {
            return !(left == right);
        }
    }
}
