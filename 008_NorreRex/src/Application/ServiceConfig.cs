/*
 * XML-serializable settings whose root element is "ServiceConfig" and whose service name,
 * application name and description are read from attributes of that element.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Application
{
    [Serializable]
    [XmlRoot("ServiceConfig")]
    public class ServiceConfig
    {
        [XmlAttribute("serviceName")]
        public string ServiceName { get; set; }

        [XmlAttribute("applicationName")]
        public string ApplicationName { get; set; }

        [XmlAttribute("applicationDescription")]
        public string ApplicationDescription { get; set; }
    }
}
