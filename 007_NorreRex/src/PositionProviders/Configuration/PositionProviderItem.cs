using System.Xml.Serialization;

namespace NorreRex.PositionProviders.Configuration
{
    /// <summary>
    /// Holds the configuration items required to connect and manage positioning devices and services
    /// </summary>
    public class PositionProviderItem
    {
        /// <summary>
        /// Each property is an XML attribute, so a missing int attribute such as Priority reads as
        /// 0.
        /// </summary>
        [XmlAttribute()]
        public string Name { get; set; }

        [XmlAttribute()]
        public string Assembly { get; set; }

        [XmlAttribute()]
        public string ClassName { get; set; }

        [XmlAttribute()]
        public int Priority { get; set; }       
    }
}
