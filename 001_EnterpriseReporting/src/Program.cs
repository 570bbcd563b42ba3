/*
 * Starts the process through the shared service helper, hosting one EnterpriseReportingService
 * under the name "EnterpriseReporting" and passing the command-line arguments through.
 */
using NorreRex.Helpers;
using meService;

namespace EnterpriseReporting
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            NorreRex.Windows.Service.ProgramHelper.Run(new BaseService[] { new EnterpriseReportingService() }, 
                                                            "EnterpriseReporting", 
                                                            args);
        }
    }
}
