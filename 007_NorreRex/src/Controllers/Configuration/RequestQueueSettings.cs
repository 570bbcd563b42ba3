using System.Xml.Serialization;

namespace NorreRex.Controllers.Configuration
{
    /// <summary>
    /// Settings of one request queue (upload or image download), read from the settings file.
    /// Periods are in seconds, the sleep between two requests in milliseconds.
    /// </summary>
    public class RequestQueueSettings
    {
        public RequestQueueSettings()
        {
            RequestCheckPeriod = 10;
            DLQCheckPeriod = 300;
            MaxRequestCount = 10;
        }

        [XmlAttribute]
        public int RequestCheckPeriod { get; set; }

        [XmlAttribute]
        public int DLQCheckPeriod { get; set; }

        [XmlAttribute]
        public int MaxRequestCount { get; set; }

        [XmlAttribute]
        public int IntraEventSleepPeriod { get; set; }

        /// <summary>
        /// 0 means one thread per processor.
        /// </summary>
        [XmlAttribute]
        public int ParallelThreads { get; set; }
    }
}
