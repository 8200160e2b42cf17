/*
 * Root of an XML documentation file as XmlSerializer reads it: the assembly element plus the
 * members list.
 */
using System.Xml.Serialization;

namespace Ixlalix.Shared.CodeMeta
{
    [XmlRoot(ElementName = "doc")]
    public class Doc
    {

        [XmlElement(ElementName = "assembly")]
        public Assembly Assembly { get; set; }

        [XmlElement(ElementName = "members")]
        public Members Members { get; set; }
    }


}
