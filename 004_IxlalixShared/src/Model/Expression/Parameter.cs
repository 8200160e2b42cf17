using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Expression
{
    // Qlik functions can contain sets and parameters,
    // e.g. Sum({<CustomerId>} QtyPerOder)
    //          - the CustomerId is a set
    //               - everything between the uppercase <> are part of the set - 
    //          - the QtyPerOder is a parameter
    public class Parameter
    {
        /// <summary>
        /// The parameter name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The parameter value.
        /// </summary>
        public string Value { get; set; }
    }
}
