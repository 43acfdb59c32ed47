/*
 * Entry point of a Windows service: it first hooks logging of unhandled exceptions, so failures
 * during start-up are logged too, then hands a single Service1 instance to ServiceBase.Run, which
 * blocks until the service stops.
 */
using System;
using System.ServiceProcess;

namespace service.netsis.britevan
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]
            {
                new Service1()
            };
            ServiceBase.Run(ServicesToRun);


        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Writes the exception text with event id 111 as an Error entry; a null argument or
            // exception object is skipped.
            if(e != null && e.ExceptionObject != null)
                Log.LogKaydet(Convert.ToString(e.ExceptionObject), 111, System.Diagnostics.EventLogEntryType.Error);
        }
    }
}
