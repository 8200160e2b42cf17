/*
 * Carries one identifier found in an expression, with its type and start position, and gives it
 * value equality over all four properties, so two instances with the same values compare equal and
 * hash alike.
 */
using Ixlalix.Shared.Model.Syntax;

namespace Ixlalix.Shared.ViewModels.Syntax
{
    public class ExpressionIdentifierViewModel : IEquatable<ExpressionIdentifierViewModel>
    {
        public string Identifier { get; set; }
        public ExpressionIdentifier.Type IdentifierType { get; set; }
        public int StartLine { get; set; }
        public int StartColumn { get; set; }

        public override string ToString()
        {
            return  $"{IdentifierType}: {Identifier}";
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ExpressionIdentifierViewModel);
        }

        public bool Equals(ExpressionIdentifierViewModel other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Identifier is compared ordinally and case-sensitively, so "Sales" and "sales"
            // differ.
            return string.Equals(Identifier, other.Identifier) &&
                   IdentifierType == other.IdentifierType &&
                   StartLine == other.StartLine &&
                   StartColumn == other.StartColumn;
        }

        /// <summary>
        /// Uses the same four properties as Equals; since all have setters, changing one while the
        /// object is a HashSet entry or dictionary key makes it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Identifier, IdentifierType, StartLine, StartColumn);
        }

        public static bool operator ==(ExpressionIdentifierViewModel left, ExpressionIdentifierViewModel right)
        {
            // The static object.Equals handles null on either side before calling the override, so
            // == never calls itself.
            return Equals(left, right);
        }

        public static bool operator !=(ExpressionIdentifierViewModel left, ExpressionIdentifierViewModel right)
        {
            return !Equals(left, right);
        }
    }
}
