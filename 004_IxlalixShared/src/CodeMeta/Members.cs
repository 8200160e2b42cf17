/*
 * Holds all member elements of the documentation file as one flat list.
 */
using System.Xml.Serialization;

namespace Ixlalix.Shared.CodeMeta
{
  [XmlRoot(ElementName = "members")]
    public class Members
    {

        [XmlElement(ElementName = "member")]
        public List<Member> Member { get; set; }
    }
}
