/*
 * A named-argument node pairs a parameter name with its argument expression and makes the
 * argument's Parent point at itself. GetName answers with the parameter name, but GetText answers
 * with the argument's text.
 */
using System;
using System.Collections.Generic;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    /// <summary>A function argument together with the name of the parameter it is passed to.</summary>
    [Serializable]
    public class Parameter : Expression
    {
        public Parameter(string name, Expression argument, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // A null argument is allowed; GetText then returns null.
            if (argument != null)
                argument.Parent = this;
            Name = name;
            Argument = argument;
        }

        public string Name { get; }

        public Expression Argument { get; }

        public override string GetName() => Name;

        public override string GetText() => Argument?.GetText();

        /// <summary>
        /// Names compare with ordinal string equality, so case must match, and a null name equals
        /// only another null name.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is Parameter other && Name == other.Name && EqualityComparer<Expression>.Default.Equals(Argument, other.Argument);

        protected override int ComputeHashCode() =>
            (-1018393460 + EqualityComparer<string>.Default.GetHashCode(Name)) * -1521134295 + EqualityComparer<Expression>.Default.GetHashCode(Argument);
    }
}
