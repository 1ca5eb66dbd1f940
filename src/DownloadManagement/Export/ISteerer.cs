using System.Collections.Generic;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
    /// Allows the caller of <see cref="IDownloadManager.Download(string, DownloadTarget, bool, ISteerer, torneTec.Common.Foundation.BasicDataStructureInterfaces.ITopologyComparer)"/>
    /// to decide what happens on incompatible hardware or conflicting applications.
    /// </summary>
    public interface ISteerer
    {
        /// <summary>
        /// Asks whether an application that was unloaded for a failed download is loaded again.
        /// </summary>
        /// <param name="application">The unloaded application.</param>
        /// <returns><code>true</code> to load it again, <code>false</code> otherwise.</returns>
        bool ReloadApplication(IApplication application);

        /// <summary>
        /// Indicates that the target hardware is incompatible to the build data.
        /// </summary>
        /// <param name="incompatibility">The kinds of incompatibility found.</param>
        /// <returns>How the download proceeds.</returns>
        DownloadProceeding HardwareIncompatible(IncompatibilityClasses incompatibility);

        /// <summary>
        /// Asks whether loaded applications that conflict with the download are unloaded.
        /// </summary>
        /// <param name="applications">The conflicting applications.</param>
        /// <returns><code>true</code> to unload them, <code>false</code> to abort the download.</returns>
        bool UnloadConflictingApplications(IEnumerable<IApplication> applications);
    }
}
