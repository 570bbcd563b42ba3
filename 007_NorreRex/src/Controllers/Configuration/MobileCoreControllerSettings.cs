using System.Xml.Serialization;

namespace NorreRex.Controllers.Configuration
{
    /// <summary>
    /// The mobile core controller's part of the settings file. Elements the file leaves out keep
    /// the defaults set here.
    /// </summary>
    public class MobileCoreControllerSettings
    {
        public MobileCoreControllerSettings()
        {
            BreadcrumbingSettings = new BreadcrumbingSettings();
            CachingSettings = new CachingSettings();
            RequestQueueSettings = new RequestQueueSettings();
            ImageRequestQueueSettings = new RequestQueueSettings();
        }

        public BreadcrumbingSettings BreadcrumbingSettings { get; set; }

        public CachingSettings CachingSettings { get; set; }

        public RequestQueueSettings RequestQueueSettings { get; set; }

        public RequestQueueSettings ImageRequestQueueSettings { get; set; }
    }

    public class BreadcrumbingSettings
    {
        public BreadcrumbingSettings()
        {
            BreadcrumbInterval = 60;
        }

        [XmlAttribute]
        public bool Active { get; set; }

        /// <summary>
        /// Position controller ticks between two breadcrumbs.
        /// </summary>
        [XmlAttribute]
        public int BreadcrumbInterval { get; set; }
    }

    public class CachingSettings
    {
        public CachingSettings()
        {
            ServerCheckInterval = 300;
            ThreadPriority = (int)System.Threading.ThreadPriority.Normal;
        }

        /// <summary>
        /// Seconds between two checks of the server for changes.
        /// </summary>
        [XmlAttribute]
        public int ServerCheckInterval { get; set; }

        /// <summary>
        /// A System.Threading.ThreadPriority value.
        /// </summary>
        [XmlAttribute]
        public int ThreadPriority { get; set; }
    }
}
