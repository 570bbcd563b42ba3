/*
 * Chooses how the process runs from its session type and arguments. In an interactive session the
 * arguments select installing, uninstalling or running the services as a console program, and
 * anything else prints the usage text. Otherwise the services are handed to the service control
 * manager. Debug mode starts each BaseService directly, waits for Esc, then stops them in the same
 * order.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using NorreRex.Windows.Service;
using meService;

namespace NorreRex.Windows.Service
{
    public static class ProgramHelper
    {
        public static void Run(BaseService[] servicesToRun, string _appName, string[] args)
        {
            // Set before branching so that every mode sees it.
            NorreRex.Helpers.Config.LoadFromMEConfig = true;

            if (Environment.UserInteractive)
                switch (String.Concat(args))
                {
                    case "-i":
                    case "-install":
                        InstallService();
                        break;
                    case "-u":
                    case "-uninstall":
                        UninstallService();
                        break;
                    case "-d":
                    case "-debug":
                        RunInteractive(servicesToRun);
                        break;
                    default:
                        Installer.InvalidArgs();
                        break;
                }
            else
            {
                ServiceBase[] ServicesToRun = servicesToRun;
                // ServiceBase.Run blocks while the service control manager drives the services;
                // BaseService derives from ServiceBase, so the array is accepted as is.
                ServiceBase.Run(ServicesToRun);
            }
        }


        static void InstallService()
        {
            Installer.InstallService();
        }

        static void UninstallService()
        {
            Installer.UninstallService();
        }

        static void RunInteractive(BaseService[] servicesToRun)
        {
            // Routes Trace output to the console so it shows while debugging.
            Trace.Listeners.Add(new ConsoleTraceListener());

            Console.WriteLine("Services running in interactive mode.");
            Console.WriteLine();

            foreach (var service in servicesToRun)
            {
                Console.Write("Starting {0}...", service.ServiceName);
                service.StartService();
                Console.WriteLine("Started");
            }

            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("Press ESC to stop the services and end the process...");

            ConsoleKeyInfo cki;
            do
            {
                // Any other key is read and ignored; only Esc ends the loop.
                cki = Console.ReadKey();
            }
            while (cki.Key != ConsoleKey.Escape);

            Console.WriteLine();

            foreach (var service in servicesToRun)
            {
                Console.Write("Stopping {0}...", service.ServiceName);
                service.StopService();
                Console.WriteLine("Stopped");
            }

            Console.WriteLine("All services stopped.");
            Thread.Sleep(1000);
        }
    }
}
