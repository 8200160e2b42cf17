/*
 * A function-call node with a prefix id as well as the function id and parameters, all adopted by
 * the constructor. Equality and hashing use only the lowercased function name and the parameters
 * in order, so two calls that differ only in Prefix compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class SSEFunction : QlikFunction
    {
        public SSEFunction(QlikId prefix, QlikId id, List<Parameter> parameters, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(id, specifiedPosition, parent, context)
        {
            // Neither prefix nor parameters may be null, because both are dereferenced here.
            prefix.Parent = this;
            parameters.ForEach(child => child.Parent = this); ;
            Prefix = prefix;
            Parameters = parameters;
        }

        public QlikId Prefix { get; }

        public List<Parameter> Parameters { get; }

        public override bool Equals(object obj)
        {
            // For example, MyFn(x) equals myfn(x), while myfn(x, y) does not equal myfn(y, x).
            return obj is SSEFunction func && (object.Equals(Id.Id.ToLower(), func.Id.Id.ToLower()) && Parameters.SequenceEqual(func.Parameters));
        }
        protected override int ComputeHashCode()
        {
            var hashCode = 2066787929;
            hashCode = hashCode * -1521184295 + EqualityComparer<string>.Default.GetHashCode(Id.Id.ToLower());
            Parameters.ForEach(child => hashCode = hashCode * -1521134295 + child.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(SSEFunction left, SSEFunction right)
        {
            return EqualityComparer<SSEFunction>.Default.Equals(left, right);
        }

        public static bool operator !=(SSEFunction left, SSEFunction right)
        {
            return !(left == right);
        }
    }
}
