using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
    /// Provides functionality concerning handling (i.e. starting, etc.) of applications.
    /// </summary>
    public interface IApplicationHandling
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
        /// Returns a loaded application that matches with given application file. 
        /// </summary>
        /// <param name="applicationFile">Path to build result object file (BuildDescriptor.xml).</param>
        /// <returns>Loaded application or <c>null</c> if no matching application found.</returns>
        IApplication GetLoadedApplication(string applicationFile);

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
