/*
 * Plain holder for the settings that LoadServiceConfiguration reads from appSettings and
 * InstallService applies.
 */
using System.ServiceProcess;

namespace NorreRex.Windows.Service
{
    public class ServiceConfiguration
    {
        public ServiceAccount ServiceAccount { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Comma-separated service names; InstallService drops empty entries.
        /// </summary>
        public string DependedOn { get; set; }
        public ServiceStartMode StartMode { get; set; }
        public string Description { get; set; }
    }
}
