/*
 * Classes that XmlSerializer maps a documentation member element onto: its name attribute, loose
 * text, and the summary, param, returns and example children, with see links nested inside summary
 * and example.
 */
using System.Xml.Serialization;

namespace Ixlalix.Shared.CodeMeta
{
    [XmlRoot(ElementName = "param")]
    public class Param
    {

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "member")]
    public class Member
    {

        [XmlElement(ElementName = "example")]
        public Example Example { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlText]
        public string Text { get; set; }

        [XmlElement(ElementName = "summary")]
        public Summary Summary { get; set; }

        /// <summary>
        /// XmlElement on a list binds every repeated param element that sits directly under member,
        /// with no wrapping element.
        /// </summary>
        [XmlElement(ElementName = "param")]
        public List<Param> Param { get; set; }

        /// <summary>
        /// Typed as object, so the returns content is not bound to any of the classes here.
        /// </summary>
        [XmlElement(ElementName = "returns")]
        public object Returns { get; set; }
    }

    [XmlRoot(ElementName = "summary")]
    public class Summary
    {

        [XmlText]
        public string Text { get; set; }

        [XmlElement(ElementName = "see")]
        public List<See> See { get; set; }

        public override string ToString()
        {
            // Gives the trimmed summary text, or empty when the element had no text; see children
            // are not included.
            return Text?.Trim() ?? string.Empty;
        }

    }

    [XmlRoot(ElementName = "see")]
    public class See
    {

        [XmlAttribute(AttributeName = "href")]
        public string Href { get; set; }

        [XmlText]
        public string Text { get; set; }
    }


    [XmlRoot(ElementName = "example")]
    public class Example
    {

        [XmlText(Type = typeof(string))]
        public string Text { get; set; }

        [XmlElement(ElementName = "see")]
        public See See { get; set; }
    }
}
