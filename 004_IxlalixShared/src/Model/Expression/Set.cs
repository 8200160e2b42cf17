namespace Ixlalix.Shared.Model.Expression
{
    // Qlik functions can contain sets and parameters,
    // e.g. Sum({<CustomerId>} QtyPerOder)
    //          - the CustomerId is a set
    //               - everything between the uppercase <> are part of the set - 
    //          - the QtyPerOder is a parameter
    public class Set
    {

        /// <summary>
        /// The SetIdentifier is typically the symbol in the brackets, e.g. in {1}, or {$}
        /// </summary>
        public string SetIdentifier { get; set; }

        /// <summary>
        /// The SetModifier is the criteria th field is being modified by
        /// </summary>
        public SetModifier SetModifier { get; set; }
    }
}
