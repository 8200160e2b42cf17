/*
 * A function-call node made of a name and an ordered list of Parameters, each of which the
 * function adopts as its child. Equality lowercases both names and compares parameters in
 * sequence, so Sum(x) equals SUM(x) but f(a, b) does not equal f(b, a). The hash lowercases the
 * name in the same way, so equal functions hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class QlikBasicFunction : QlikFunction
    {
        public QlikBasicFunction(QlikId id, List<Parameter> parameters, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(id, specifiedPosition, parent, context)
        {
            // parameters must not be null, because ForEach is called on it directly.
            parameters.ForEach(child => child.Parent = this);
            Parameters = parameters;
        }

        public List<Parameter> Parameters { get; }

        public override bool Equals(object obj)
        {
            return obj is QlikBasicFunction func && (object.Equals(Id.Id.ToLower(), func.Id.Id.ToLower()) && Parameters.SequenceEqual(func.Parameters));
        }
        protected override int ComputeHashCode()
        {
            var hashCode = 2066887929;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id.Id.ToLower());
            Parameters.ForEach(child => hashCode = hashCode * -1521134295 + child.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(QlikBasicFunction left, QlikBasicFunction right)
        {
            return EqualityComparer<QlikBasicFunction>.Default.Equals(left, right);
        }

        public static bool operator !=(QlikBasicFunction left, QlikBasicFunction right)
        {
            return !(left == right);
        }
    }
}
