/*
 * Each test writes a me.config into a fresh temp folder and makes that folder the current
 * directory. It then clears the cached configuration and runs an action on a new
 * EnterpriseReportingService, returning whatever was traced meanwhile. The config points Discovery
 * at a loopback port that was free a moment earlier, so nothing should answer there. Without a
 * Company setting the service starts and stops without creating a DataWorker. With Company, User
 * and password it begins the DataWorker, and StartService then throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EnterpriseReporting;
using Xunit;

// The tests share the process's current directory and the core's static settings: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EnterpriseReporting.Tests
{
    /// <summary>
    /// The service reads me.config from the folder it starts in, so each case runs in its own folder.
    /// </summary>
    public class EnterpriseReportingServiceTests
    {
        /// <summary>
        /// Returns the Trace output written during _act. The current directory, the trace listener
        /// and the static configuration are put back in finally, so a failing action does not break
        /// later tests.
        /// </summary>
        static string Run(string _appSettings, Action<EnterpriseReportingService> _act)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            int port;
            // Binding to port 0 lets the OS choose a free port, and stopping the listener releases
            // it, so the Discovery address should refuse connections.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
            File.WriteAllText(Path.Combine(dir, "me.config"),
                "<ConfigurationFile><AppSettings><add key=\"DBLogging\" value=\"true\" /><add key=\"EncryptDatabase\" value=\"false\" />" + _appSettings + "</AppSettings>" +
                "<Endpoints><EndpointItem Name=\"Discovery\" Address=\"http://localhost:" + port + "/ws/discovery.asmx\" /></Endpoints>" +
                "<DatabaseConfigs><DatabaseConfig Name=\"EnterpriseReporting\" DBName=\"report.db\" DBType=\"3\" /></DatabaseConfigs></ConfigurationFile>");

            string cwd = Directory.GetCurrentDirectory();
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                Directory.SetCurrentDirectory(dir);
                // Clearing before the service is built makes it read this folder's me.config, not
                // settings cached by an earlier case. The second clear in finally keeps this
                // case's settings from leaking out.
                NorreRex.Configuration.ConfigurationManager.ClearConfiguration();
                using (var service = new EnterpriseReportingService())
                    _act(service);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                Directory.SetCurrentDirectory(cwd);
                NorreRex.Configuration.ConfigurationManager.ClearConfiguration();
            }
            // The listener is flushed after it is removed and before the StringWriter is read, so
            // buffered trace text is included in the result.
            listener.Flush();
            return log.ToString();
        }

        [Fact]
        public void WithoutACompanyItStartsNoWorkerAndStops()
        {
            string log = Run("", service => { service.StartService(); service.StopService(); });
            Assert.Contains("Starting Service", log);
            Assert.DoesNotContain("Initializing DataWorker", log);
            Assert.Contains("Stopping Service", log);
        }

        [Fact]
        public void StartFailsWhenDiscoveryDoesNotAnswer()
        {
            // Assert.Throws<Exception> passes only for exactly System.Exception, not for a
            // subclass.
            string log = Run("<add key=\"Company\" value=\"Example\" /><add key=\"User\" value=\"u\" /><add key=\"password\" value=\"p\" />",
                service => Assert.StartsWith("Unable to start the service", Assert.Throws<Exception>(() => service.StartService()).Message));
            Assert.Contains("Initializing DataWorker", log);
        }
    }
}
