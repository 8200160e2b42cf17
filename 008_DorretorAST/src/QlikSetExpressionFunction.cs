/*
 * A function-call node carrying ordered parameters, optional keywords and an optional
 * SetExpression, all adopted by the constructor. Keywords is never null after construction,
 * because a null argument is replaced by an empty list. Equality compares the lowercased name, the
 * keywords in order, the set expression, and the parameters in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class QlikSetExpressionFunction : QlikFunction
    {
        /// <summary>
        /// The initializer's list is replaced in the constructor, either by the caller's list or by
        /// a new empty one.
        /// </summary>
        public List<Keyword> Keywords { get; private set; } = new List<Keyword>();
        public SetExpression SetExpression { get; private set; }
        public List<Parameter> Parameters { get; private set; }

        public QlikSetExpressionFunction(QlikId id, List<Parameter> parameters, List<Keyword> keywords = null, SetExpression setExpression = null, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(id, specifiedPosition, parent, context)
        {
            parameters.ForEach(child => child.Parent = this);
            keywords?.ForEach(child => child.Parent = this);
            if (setExpression != null)
            {
                setExpression.Parent = this;
            }
            Parameters = parameters;
            // With this, a call built with no keywords equals one built with an empty keyword
            // list.
            Keywords = keywords ?? new List<Keyword>();
            SetExpression = setExpression;
        }

        public override bool Equals(object obj)
        {
            return obj is QlikSetExpressionFunction func && (object.Equals(Id.Id.ToLower(), func.Id.Id.ToLower()) && (Keywords == null ? (Keywords == null && func?.Keywords == null) : Keywords.SequenceEqual(func?.Keywords)) 
                && EqualityComparer<SetExpression>.Default.Equals(SetExpression , func.SetExpression) && Parameters.SequenceEqual(func.Parameters));
        }

        protected override int ComputeHashCode()
        {
            var hashCode = 1966169467;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id.Id.ToLower());
            // The hash is mixed in the order name, each keyword, set expression, each parameter.
            // These are the parts Equals compares, so equal instances get equal hashes.
            Keywords?.ForEach(child => hashCode = hashCode * -1521134295 + child.GetHashCode());
            hashCode = hashCode * -1521134295 + EqualityComparer<SetExpression>.Default.GetHashCode(SetExpression);
            Parameters.ForEach(child => hashCode = hashCode * -1521134295 + child.GetHashCode());
            return hashCode;

        }

        public static bool operator ==(QlikSetExpressionFunction left, QlikSetExpressionFunction right)
        {
            return EqualityComparer<QlikSetExpressionFunction>.Default.Equals(left, right);
        }

        public static bool operator !=(QlikSetExpressionFunction left, QlikSetExpressionFunction right)
        {
            return !(left == right);
        }
    }
}
