/*
 * An identifier node holding its text. Equality compares Id with ==, which is case-sensitive, so
 * "Sum" and "sum" differ here even though the function classes compare names without case.
 */
using System;
using System.Collections.Generic;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    [Serializable]
    public class QlikId : Expression
    {
        public QlikId(string id, Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
            : base(specifiedPosition, parent, context)
        {
            Id = id;
        }

        public string Id { get; }

        public override bool Equals(object obj)
        {
            return obj is QlikId qikId && (Id == qikId.Id);
        }

        protected override int ComputeHashCode()
        {
            // EqualityComparer<string>.Default gives 0 for a null Id, so such an id hashes to the
            // seed.
            return 2108858624 + EqualityComparer<string>.Default.GetHashCode(Id);
        }

        public static bool operator ==(QlikId left, QlikId right)
        {
            return EqualityComparer<QlikId>.Default.Equals(left, right);
        }

        public static bool operator !=(QlikId left, QlikId right)
        {
            return !(left == right);
        }
    } 
}
