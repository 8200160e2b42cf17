using System.Text.Json.Serialization;

namespace QlikScriptBnfParser.Models;

/// <summary>
/// Represents the BNF section of Qlik Script metadata.
/// </summary>
public class BnfSpecification
{
    /// <summary>
    /// Hash of the BNF metadata XML used to generate this specification.
    /// </summary>
    public string BnfHash { get; set; }


    /// <summary>
    /// All BNF definitions from the metadata.
    /// </summary>
    public List<BnfDefinition> BnfDefs { get; set; } = new();
}
