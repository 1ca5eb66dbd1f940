/*
 * Parses switches and build descriptor paths from the command line, then downloads each descriptor
 * onto a simulated device through a download manager, printing its progress and state events as
 * they arrive. After all downloads it lists the applications the manager reports as loaded, then
 * starts, stops and unloads each of them in turn. The exit code is 2 when no descriptor is given,
 * 1 if any download did not succeed, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.DownloadManagement;
using torneTec.Stubs.SimulatedDevice;

namespace torneTec.Examples.Download
{
    /// <summary>
    /// Downloads build descriptors onto a simulated device, then starts, stops and unloads the loaded applications.
    /// </summary>
    internal static class Program
    {
        public static int Main(string[] args)
        {
            DownloadTarget target = DownloadTarget.Ram;
            bool autoStart = false;
            List<string> descriptors = new List<string>();
            // All arguments are read before any download, so a switch may appear anywhere and
            // applies to every descriptor, and repeating a switch changes nothing.
            foreach (string arg in args)
            {
                if (arg == "--flash")
                {
                    target = DownloadTarget.Flash;
                }
                else if (arg == "--autostart")
                {
                    autoStart = true;
                }
                else
                {
                    descriptors.Add(arg);
                }
            }

            if (descriptors.Count == 0)
            {
                Console.Error.WriteLine("usage: Download [--flash] [--autostart] <build descriptor>...");
                return 2;
            }

            SimulatedDevice device = new SimulatedDevice(
                "Simulator1", new Dictionary<string, string> { { "CAN1", "CAN" }, { "ADC1", "ADC" } });
            int failed = 0;
            // The using block disposes the manager when the downloads and application calls are
            // done, and also when one of them throws.
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(device, true))
            {
                manager.DownloadProgressed += OnDownloadProgressed;
                manager.ApplicationStateChanged += OnApplicationStateChanged;
                ConsoleSteerer steerer = new ConsoleSteerer();
                foreach (string descriptor in descriptors)
                {
                    Console.WriteLine("Download {0} to {1} of {2}", descriptor, target, device.Name);
                    // No topology comparer is given, so null reaches the manager's compatibility
                    // check, and the console steerer answers any question the download raises.
                    DownloadResult result = manager.Download(descriptor, target, autoStart, steerer, null);
                    Console.WriteLine("Result: {0}", result);
                    // Abort and Error both count as failures, so three descriptors where the
                    // second returns Abort leave failed at 1 and Main returns 1.
                    failed += result == DownloadResult.Success ? 0 : 1;
                }

                // Copied into a list because it is walked twice and the second loop unloads
                // applications, so both loops work on the same snapshot.
                List<IApplication> loaded = new List<IApplication>(manager.GetLoadedApplications());
                Console.WriteLine("Loaded applications:");
                foreach (IApplication application in loaded)
                {
                    Console.WriteLine("  {0}: {1}, built {2:s}", application.Name, application.State, application.BuildDate);
                }

                foreach (IApplication application in loaded)
                {
                    Console.WriteLine("Start {0}: {1}", application.Name, manager.StartApplication(application));
                    Console.WriteLine("Stop {0}: {1}", application.Name, manager.StopApplication(application));
                    Console.WriteLine("Unload {0}: {1}", application.Name, manager.UnloadApplication(application));
                }
            }

            return failed == 0 ? 0 : 1;
        }

        private static void OnDownloadProgressed(object sender, DownloadProgressEventArgs e)
        {
            Console.WriteLine("  {0} {1} {2}% {3}", e.ApplicationName, e.Status, e.Progress, e.Message);
        }

        private static void OnApplicationStateChanged(object sender, ApplicationEventArgs e)
        {
            Console.WriteLine("  {0} {1}: {2}", e.Application.Name, e.Action, e.Application.State);
        }
    }
}
