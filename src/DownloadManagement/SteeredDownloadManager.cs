/*
 * Runs a download as a guided sequence against a plugin chosen by the device's hardware
 * generation: open a session, check hardware compatibility, check for conflicting loaded
 * applications, download, then close the session. Where a check finds a problem, the steerer
 * decides whether to go on, and its answers become Abort results or the proceeding handed to the
 * plugin. If the plugin's download fails and the manager was built recoverable, the applications
 * unloaded for it are offered back and reloaded, each in a new session. Plugin events are
 * re-raised with this manager as sender, and the other operations go straight to the plugin.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using torneTec.Common.AssemblyLoader;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.DeviceListProvider;
using torneTec.HostCoreServer.DownloadManagement.Plugins;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
    /// Downloads build results onto a device through the download plugin of its hardware generation,
    /// asking an <see cref="ISteerer"/> what to do on incompatible hardware or conflicting applications.
    /// </summary>
    public class SteeredDownloadManager : IDownloadManager
    {
        /// <summary>
        /// Created once per manager, used for every session and call, and released by Dispose.
        /// </summary>
        private readonly IDownloadPlugin plugin;
        private readonly bool recoverable;

        /// <summary>
        /// Initializes a new instance of the <see cref="SteeredDownloadManager"/> class.
        /// </summary>
        /// <param name="deviceLink">Link to the device to download to.</param>
        /// <exception cref="DownloadException">No download plugin serves the device's hardware generation.</exception>
        public SteeredDownloadManager(IDeviceLinkInfo deviceLink)
            : this(deviceLink, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SteeredDownloadManager"/> class.
        /// </summary>
        /// <param name="deviceLink">Link to the device to download to.</param>
        /// <param name="recoverable">Indicates whether applications unloaded for a failed download are offered to be loaded again.</param>
        /// <exception cref="DownloadException">No download plugin serves the device's hardware generation.</exception>
        public SteeredDownloadManager(IDeviceLinkInfo deviceLink, bool recoverable)
        {
            this.recoverable = recoverable;
            // The plugin type is found by its DownloadPluginAttribute and then created by full
            // name, with the device link as its only constructor argument; if either step throws,
            // the constructor throws and no manager is returned.
            this.plugin = AssemblyLoad.CreateObjectEx<IDownloadPlugin>(
                FindPluginType(deviceLink.HardwareGeneration).FullName,
                new object[] { deviceLink });
            this.plugin.DownloadProgressed += this.OnDownloadProgressed;
            this.plugin.ApplicationStateChanged += this.OnApplicationStateChanged;
        }

        /// <summary>
        /// Indicates progress of download.
        /// </summary>
        public event EventHandler<DownloadProgressEventArgs> DownloadProgressed;

        /// <summary>
        /// Occurs when application state changed.
        /// </summary>
        public event EventHandler<ApplicationEventArgs> ApplicationStateChanged;

        public DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, ISteerer steerer, ITopologyComparer comparer)
        {
            IApplication application;
            return this.Download(applicationFile, target, autoStart, steerer, comparer, out application);
        }

        public DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, ISteerer steerer, ITopologyComparer comparer, out IApplication application)
        {
            // Set first, so every early Error or Abort return leaves the out value null.
            application = null;
            // Collects only the conflicting applications the plugin did unload, because these are
            // the ones offered for reload after a failure.
            List<IApplication> unloaded = new List<IApplication>();
            // A session that fails to open returns Error before the try block, so
            // EndDownloadSession is called only for a session that was opened.
            if (this.plugin.StartDownloadSession(applicationFile) != PluginActionResult.Success)
            {
                return DownloadResult.Error;
            }

            try
            {
                HardwareCompatibilityStates? states;
                // A failed check or the IncompatibleSystem flag ends with Error without asking the
                // steerer, while a null states value reads as no flags and counts as compatible.
                if (this.plugin.CheckHardwareCompatibility(comparer, out states) != PluginActionResult.Success
                    || (states.GetValueOrDefault() & HardwareCompatibilityStates.IncompatibleSystem) != 0)
                {
                    return DownloadResult.Error;
                }

                IncompatibilityClasses incompatibility = IncompatibilityClasses.None;
                // Maps the two IO flags to the steerer's classes: states MissingIO |
                // IncomapatibleIO give MissingIO | IncompatibleIO, and the steerer is asked once
                // with both.
                if ((states.GetValueOrDefault() & HardwareCompatibilityStates.MissingIO) != 0)
                {
                    incompatibility |= IncompatibilityClasses.MissingIO;
                }

                if ((states.GetValueOrDefault() & HardwareCompatibilityStates.IncomapatibleIO) != 0)
                {
                    incompatibility |= IncompatibilityClasses.IncompatibleIO;
                }

                // IgnoreIssues is the default when nothing is wrong; otherwise the steerer's
                // FixIssues or IgnoreIssues is handed on to the plugin's Download.
                DownloadProceeding proceeding = DownloadProceeding.IgnoreIssues;
                if (incompatibility != IncompatibilityClasses.None)
                {
                    proceeding = steerer.HardwareIncompatible(incompatibility);
                    if (proceeding == DownloadProceeding.Abort)
                    {
                        return DownloadResult.Abort;
                    }
                }

                IEnumerable<IApplication> conflicting;
                if (this.plugin.CheckApplicationConflicts(out conflicting) != PluginActionResult.Success)
                {
                    return DownloadResult.Error;
                }

                // Copied so the conflicts can be counted and then enumerated again, both by the
                // steerer and by the unload loop.
                List<IApplication> conflicts = new List<IApplication>(conflicting);
                if (conflicts.Count > 0)
                {
                    // If the steerer declines, every conflicting application stays loaded and the
                    // result is Abort.
                    if (!steerer.UnloadConflictingApplications(conflicts))
                    {
                        return DownloadResult.Abort;
                    }

                    foreach (IApplication conflict in conflicts)
                    {
                        // An application the plugin fails to unload is not recorded, so it is
                        // never offered for reload, and the download still goes on.
                        if (this.plugin.UnloadApplication(conflict))
                        {
                            unloaded.Add(conflict);
                        }
                    }
                }

                if (this.plugin.Download(target, autoStart, proceeding, out application) == PluginActionResult.Success)
                {
                    return DownloadResult.Success;
                }
            }
            finally
            {
                // Runs on every exit from the try block, including the Error and Abort returns, so
                // the session is closed before Reload opens sessions of its own.
                this.plugin.EndDownloadSession();
            }

            // Reached only when the plugin's Download did not return Success, because earlier
            // failures return inside the try block before anything was unloaded.
            if (this.recoverable)
            {
                foreach (IApplication previous in unloaded)
                {
                    if (steerer.ReloadApplication(previous))
                    {
                        // Reloads from the application's PreDownloadFilePath onto the same target
                        // this download used.
                        this.Reload(previous.PreDownloadFilePath, target);
                    }
                }
            }

            // Returns Error whether or not the reloads succeeded, because their results are not
            // reported.
            return DownloadResult.Error;
        }

        public ICollection<IApplication> GetLoadedApplications()
        {
            return this.plugin.GetLoadedApplications();
        }

        public IApplication GetLoadedApplication(string applicationFile)
        {
            return this.plugin.GetLoadedApplication(applicationFile);
        }

        public bool StartApplication(IApplication application)
        {
            return this.plugin.StartApplication(application);
        }

        public bool StopApplication(IApplication application)
        {
            return this.plugin.StopApplication(application);
        }

        public bool UnloadApplication(IApplication application)
        {
            return this.plugin.UnloadApplication(application);
        }

        /// <summary>
        /// Releases the download plugin.
        /// </summary>
        public void Dispose()
        {
            this.plugin.Dispose();
        }

        /// <summary>
        /// Scans every type of every loaded assembly and returns the first type whose
        /// DownloadPluginAttribute matches one built from the generation, following the order of
        /// the application domain's assembly list.
        /// </summary>
        private static Type FindPluginType(string hardwareGeneration)
        {
            DownloadPluginAttribute wanted = new DownloadPluginAttribute(hardwareGeneration);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetTypes())
                {
                    foreach (DownloadPluginAttribute attribute in type.GetCustomAttributes(typeof(DownloadPluginAttribute), false))
                    {
                        if (attribute.Match(wanted))
                        {
                            return type;
                        }
                    }
                }
            }

            // Thrown from the constructor when no attribute matches the generation.
            throw new DownloadException(String.Format("No download plugin is found for the hardware generation '{0}'.", hardwareGeneration));
        }

        /// <summary>
        /// Each reload runs its own session, with no compatibility or conflict checks, no auto
        /// start and IgnoreIssues; a session that fails to open, or a failed download, is passed
        /// over silently.
        /// </summary>
        private void Reload(string applicationFile, DownloadTarget target)
        {
            if (this.plugin.StartDownloadSession(applicationFile) != PluginActionResult.Success)
            {
                return;
            }

            try
            {
                IApplication application;
                this.plugin.Download(target, false, DownloadProceeding.IgnoreIssues, out application);
            }
            finally
            {
                this.plugin.EndDownloadSession();
            }
        }

        private void OnDownloadProgressed(object sender, DownloadProgressEventArgs e)
        {
            EventHandler<DownloadProgressEventArgs> handler = this.DownloadProgressed;
            if (handler != null)
            {
                // Re-raised with this manager as sender, so subscribers see the manager and not
                // the plugin.
                handler(this, e);
            }
        }

        private void OnApplicationStateChanged(object sender, ApplicationEventArgs e)
        {
            EventHandler<ApplicationEventArgs> handler = this.ApplicationStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
