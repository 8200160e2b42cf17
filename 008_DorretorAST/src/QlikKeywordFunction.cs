/*
 * A function-call node with a name, ordered parameters and an optional Total keyword. The
 * constructor adopts the parameters and, when present, the keyword. Two instances are equal when
 * their lowercased names match, their Total keywords are both null or equal, and their parameters
 * match in order. The hash combines the same three parts, so equal instances hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class QlikKeywordFunction : QlikFunction
    {
        public QlikKeywordFunction(QlikId id, List<Parameter> parameters, Keyword total = null, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(id, specifiedPosition, parent, context)
        {
            parameters.ForEach(child => child.Parent = this);
            // Total is optional, so it is reparented only when present, while parameters must be a
            // non-null list.
            if (total != null)
            {
                total.Parent = this;
            }
            Total = total;
            Parameters = parameters;
        }

        public Keyword Total { get; }
        public List<Parameter> Parameters { get; }

        public override bool Equals(object obj)
        {
            return obj is QlikKeywordFunction func && (object.Equals(Id.Id.ToLower(), func.Id.Id.ToLower()) && EqualityComparer<Keyword>.Default.Equals(Total, func?.Total) && Parameters.SequenceEqual(func.Parameters));
        }

        protected override int ComputeHashCode()
        {
            var hashCode = 1377700894;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id.Id.ToLower());
            // A null Total contributes 0 through EqualityComparer, which matches Equals treating
            // two null keywords as equal.
            hashCode = hashCode * -1521134295 + EqualityComparer<Keyword>.Default.GetHashCode(Total);
            Parameters.ForEach(child => hashCode = hashCode * -1521134295 + child.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(QlikKeywordFunction left, QlikKeywordFunction right)
        {
            return EqualityComparer<QlikKeywordFunction>.Default.Equals(left, right);
        }

        public static bool operator !=(QlikKeywordFunction left, QlikKeywordFunction right)
        {
            return !(left == right);
        }
    }
}
