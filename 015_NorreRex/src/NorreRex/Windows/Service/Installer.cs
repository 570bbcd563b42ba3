/*
 * Registers and removes this executable as a Windows service through the
 * System.Configuration.Install installer chain, with every setting read from appSettings by
 * LoadServiceConfiguration. InstallService loads the settings and then calls UninstallService, so
 * any existing registration is removed before reinstalling. It then builds a TransactedInstaller
 * that holds a ServiceProcessInstaller, which in turn holds a ServiceInstaller. Both operations
 * write a log file beside the executable, and InvalidArgs prints the command-line usage.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.ServiceProcess;

namespace NorreRex.Windows.Service
{
    public class Installer
    {
        /// <summary>
        /// Both paths come from the running executable when the type is first used, so with an
        /// image at C:\App\svc.exe the log is C:\App\svc.exe.Install.log.
        /// </summary>
        private static string m_logFile = Process.GetCurrentProcess().MainModule.FileName + ".Install.log";
        private static string m_imagePath = Process.GetCurrentProcess().MainModule.FileName;
        
        public static void InstallService()
        {
            ServiceConfiguration serviceConfiguration = LoadServiceConfiguration();
            UninstallService();
            try
            {
                var transactedInstaller = new TransactedInstaller();
                var processInstaller = new ServiceProcessInstaller();
                var serviceInstaller = new ServiceInstaller();
                transactedInstaller.Context = new InstallContext(m_logFile, null);
                // ServiceInstaller reads the "assemblypath" parameter as the binary to register,
                // so the service points at this same executable.
                transactedInstaller.Context.Parameters.Add("assemblypath", m_imagePath);
                // Username and Password apply only when the account setting is User; the built-in
                // accounts such as LocalSystem do not use them.
                processInstaller.Account = serviceConfiguration.ServiceAccount;
                processInstaller.Username = serviceConfiguration.Username;
                processInstaller.Password = serviceConfiguration.Password;
                serviceInstaller.DisplayName = serviceConfiguration.DisplayName;
                serviceInstaller.ServiceName = serviceConfiguration.Name;
                // A comma list such as "Tcpip,,Dhcp" becomes ["Tcpip", "Dhcp"] and an empty
                // setting yields no dependencies, but the DependedOn key must exist because Split
                // is called on its value.
                serviceInstaller.ServicesDependedOn = serviceConfiguration.DependedOn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                serviceInstaller.StartType = serviceConfiguration.StartMode;
                serviceInstaller.Description = serviceConfiguration.Description;
                serviceInstaller.StartType = serviceConfiguration.StartMode;
                // The process installer owns the service installer, and the transacted installer
                // runs the whole chain and rolls all of it back if any step fails.
                processInstaller.Installers.Add(serviceInstaller);
                transactedInstaller.Installers.Add(processInstaller);
                transactedInstaller.Install(new Hashtable());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only the service name is needed to find the registration. Any failure, such as no
        /// service of that name being installed, is swallowed, which lets InstallService call this
        /// unconditionally before installing.
        /// </summary>
        public static void UninstallService()
        {
            ServiceConfiguration serviceConfiguration = LoadServiceConfiguration();
            try
            {
                var transactedInstaller = new TransactedInstaller();
                var processInstaller = new ServiceProcessInstaller();
                var serviceInstaller = new ServiceInstaller();
                transactedInstaller.Context = new InstallContext(m_logFile, null);
                transactedInstaller.Installers.Add(processInstaller);
                serviceInstaller.ServiceName = serviceConfiguration.Name;
                processInstaller.Installers.Add(serviceInstaller);
                transactedInstaller.Uninstall(null);
            }
            catch
            {
            }
        }

        public static void InvalidArgs()
        {
            Console.WriteLine("Valid command-line parameters are:");
            Console.WriteLine("\t-d or -debug = run program as console application, not as service.");
            Console.WriteLine("\t-i or -install = register this service with Windows");
            Console.WriteLine("\t-u or -uninstall = un-register this service with Windows");
        }

        public static ServiceConfiguration LoadServiceConfiguration()
        {
            var mConfig = new ServiceConfiguration();
            mConfig.Name = System.Configuration.ConfigurationManager.AppSettings["Name"];
            mConfig.DisplayName = System.Configuration.ConfigurationManager.AppSettings["DisplayName"];
            mConfig.Description = System.Configuration.ConfigurationManager.AppSettings["Description"];
            // Enum.Parse is case-sensitive here and throws if the key is missing or the text is
            // not a member name; for example, "Automatic" parses but "auto" does not.
            mConfig.StartMode = (ServiceStartMode)Enum.Parse(typeof(ServiceStartMode), System.Configuration.ConfigurationManager.AppSettings["ServiceStartMode"]);
            mConfig.ServiceAccount = (ServiceAccount)Enum.Parse(typeof(ServiceAccount), System.Configuration.ConfigurationManager.AppSettings["ServiceAccount"]);
            mConfig.Username = System.Configuration.ConfigurationManager.AppSettings["Username"];
            mConfig.Password = System.Configuration.ConfigurationManager.AppSettings["Password"];
            mConfig.DependedOn = System.Configuration.ConfigurationManager.AppSettings["DependedOn"];
            return mConfig;
        }
    }
}
