/*
 * Expression node for a dollar-sign expansion with an optional name, parameter list and inner
 * expression, each made a child of this node when it is built. Equality and hashing combine all
 * three parts, and a null parameter list is only equal to another null list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class DollarSignExpansion : Expression
    {
        /// Constructors.
        public DollarSignExpansion(Name name = null, List<Parameter> parameters = null, Expression expression = null, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        {
            if (name != null) 
            {
                name.Parent = this;
            }
            parameters?.ForEach(c => c.Parent = this);
            if (expression != null) 
            {
                expression.Parent = this;
            }
            Name = name;
            Parameters = parameters;
            Expression = expression;
        }

        public Name Name { get; private set; }

        public List<Parameter> Parameters { get; private set; }

        public Expression Expression { get; private set; }

        public override bool Equals(object obj)
        {
            // Checks the name, then the parameters in order, then the expression, and returns
            // false at the first mismatch. Example: equal names, both Parameters null and equal
            // expressions give true, while one null list against an empty list gives false.
            if (obj is DollarSignExpansion other && EqualityComparer<Name>.Default.Equals(Name, other.Name))
            {
                bool parametersEqual;
                if (Parameters == null)
                {
                    parametersEqual = other.Parameters == null;
                }
                else
                {
                    parametersEqual = other.Parameters != null && Parameters.SequenceEqual(other.Parameters);
                }
                if (parametersEqual)
                {
                    return EqualityComparer<Expression>.Default.Equals(Expression, other.Expression);
                }
            }
            return false;
        }

        protected override int ComputeHashCode()
        {
            int hashCode = 2046149458;
            hashCode = hashCode * -1521134295 + EqualityComparer<Name>.Default.GetHashCode(Name);
            // Each parameter is folded into the running hash in list order, so [a, b] and [b, a]
            // usually hash differently. A null list and an empty list hash the same, which is
            // allowed because Equals can still tell them apart.
            Parameters?.ForEach(p => hashCode = hashCode * -1521134295 + EqualityComparer<Parameter>.Default.GetHashCode(p));
            hashCode = hashCode * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Expression);
            return hashCode;
        }

        public static bool operator ==(DollarSignExpansion left, DollarSignExpansion right)
        {
            return EqualityComparer<DollarSignExpansion>.Default.Equals(left, right);
        }

        public static bool operator !=(DollarSignExpansion left, DollarSignExpansion right)
        {
            return !(left == right);
        }
    }
}
