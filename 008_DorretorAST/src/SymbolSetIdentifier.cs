namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An $, $1,..$_1 set identifier
    /// </summary>
    [Serializable]
    public class SymbolSetIdentifier : SetIdentifier
    {
        private SymbolSet _symbol;
        private string _text;
 
        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolSetIdentifier"/> class.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <param name="text">The text.</param>
        /// <param name="specifiedPosition">The position specified.</param>
        /// <param name="parent">The parent node.</param>
        /// <param name="context">The set identifier context.</param>
        public SymbolSetIdentifier(
            SymbolSet symbol,
            string text,
            Position specifiedPosition = null,
            Node parent = null,
            QlikParser.SetIdentifierContext context = null)
            : base(specifiedPosition, parent, context)
        {
            // Symbol and text are both kept because several texts share one symbol kind, for
            // example $1 and $2 are both DOLLAR_NUMBER.
            Symbol = symbol;
            Text = text;
        }

        /// <summary>
        /// Gets the symbol.
        /// </summary>
        public SymbolSet Symbol
        {
            get
            {
                return _symbol;
            }

            private set
            {
                _symbol = value;
            }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            private set
            {
                _text = value;
            }
        }

        /// <summary>
        /// Converts from the parser to the symbol.
        /// </summary>
        /// <param name="token">The set identifier context.</param>
        /// <returns>The <see cref="SymbolSet"/>.</returns>
        public static SymbolSet ToSymbol(QlikParser.SetIdentifierContext token)
        {
            // The checks run in a fixed order and the first token present wins. A context with
            // none of the first three tokens falls through to DOLLAR_UNDER_NUMBER without being
            // checked.
            if (token.INTEGER() != null)
            {
                return SymbolSet.INTEGER;
            }
            else if (token.DOLLAR() != null)
            {
                return SymbolSet.DOLLAR;
            }
            else if (token.DOLLAR_NUMBER() != null)
            {
                return SymbolSet.DOLLAR_NUMBER;
            }
            else
            {
                return SymbolSet.DOLLAR_UNDER_NUMBER;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object. </param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is SymbolSetIdentifier other)
            {
                // Both the symbol kind and the exact text must match, so $1 and $2 differ even
                // though their symbol kind is the same.
                return Symbol == other.Symbol &&
                    Text == other.Text;
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        protected override int ComputeHashCode()
        {
            // Order-sensitive combination of the symbol and text hashes, matching the two members
            // Equals compares. A null text contributes 0.
            return ((1110540431 + Symbol.GetHashCode()) * -1521134295) +
                EqualityComparer<string>.Default.GetHashCode(Text);
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are equal; otherwise, false.</returns>
        public static bool operator ==(SymbolSetIdentifier left, SymbolSetIdentifier right)
        {
            // Null-safe through the default comparer.
            return EqualityComparer<SymbolSetIdentifier>.Default.Equals(left, right);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if left and right are not equal; otherwise, false.</returns>
        public static bool operator !=(SymbolSetIdentifier left, SymbolSetIdentifier right)
        {
            return !(left == right);
        }
    }
}
