/*
 * Holds one endpoint's name, address, user name, password, domain and port, and XmlSerializer
 * reads and writes each property as an XML attribute.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Endpoints.Configuration
{
    public class EndpointItem
    {
        [XmlAttribute()]
        public string Name { get; set; }

        [XmlAttribute()]
        public string Address { get; set; }

        [XmlAttribute()]
        public string UserName { get; set; }

        [XmlAttribute()]
        public string Password { get; set; }

        [XmlAttribute()]
        public string Domain { get; set; }

        [XmlAttribute()]
        public Int32 Port { get; set; }
    }
}
