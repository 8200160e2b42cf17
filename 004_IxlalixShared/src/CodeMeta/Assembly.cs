/*
 * XML-serialization model of the assembly element, holding only its name text.
 */
using System.Xml.Serialization;

namespace Ixlalix.Shared.CodeMeta
{
    [XmlRoot(ElementName = "assembly")]
    public class Assembly
    {

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
    }
}
