/*
 * Numeric operator node with no state of its own; its equality and hashing are taken unchanged
 * from NumericOperator.
 */
using System;
using Dorretor;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    public class LessOrGreaterOperator : NumericOperator
    {
        /// Constructors.
        public LessOrGreaterOperator(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null) : base(specifiedPosition, parent, context)
        { 
        }

        /// <summary>
        /// Delegating both members keeps Equals and ComputeHashCode in step with the base rules.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        protected override int ComputeHashCode()
        {
            return base.ComputeHashCode();
        }
    }
}
