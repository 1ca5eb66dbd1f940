using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DownloadManagement.Plugins
{
    /// <summary>
    /// Provides functionality concerning handling (i.e. starting, etc.) of applications.
    /// </summary>
    public interface IApplicationHandlingPlugin
    {
        /// <summary>
        /// Occurs when application state changed.
        /// </summary>
        event EventHandler<ApplicationEventArgs> ApplicationStateChanged;

        /// <summary>
        /// Gets all loaded applications
        /// </summary>
        /// <returns>Collection of actually loaded applications.</returns>
        ICollection<IApplication> GetLoadedApplications();

        /// <summary>
        /// Returns a loaded application that matches with a given object file. 
        /// </summary>
        /// <remarks>Providing a file path is just for calling convention. Actually 
        /// only applications of plugin managed hardware may be returned.</remarks>
        /// <returns>Loaded application or <c>null</c> if no matching application found.</returns>
        IApplication GetLoadedApplication(string application);

        /// <summary>
        /// Starts an application.
		/// </summary>
		/// <param name="application">Application to start.</param>
		/// <returns>
		/// <code>true</code> if succeeded, <code>false</code> otherwise.
		/// </returns>
        bool StartApplication(IApplication application);

        /// <summary>
        /// Stops an application.
		/// </summary>
		/// <param name="application">Application to stop.</param>
		/// <returns>
		/// <code>true</code> if succeeded, <code>false</code> otherwise.
		/// </returns>
        bool StopApplication(IApplication application);

        /// <summary>
        /// Unloads an application.
		/// </summary>
		/// <param name="application">Application to unload.</param>
		/// <returns>
		/// <code>true</code> if succeeded, <code>false</code> otherwise.
		/// </returns>
        bool UnloadApplication(IApplication application);
    }
}
