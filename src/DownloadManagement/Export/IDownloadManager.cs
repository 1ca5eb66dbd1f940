using System;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.DeviceListProvider;

namespace torneTec.HostCoreServer.DownloadManagement
{
	/// <summary>
	/// Provides download capabilities within host service system.
	/// </summary>
    public interface IDownloadManager : IApplicationHandling, IDisposable
	{
        /// <summary>
        /// Downloads the application.
        /// </summary>
        /// <param name="applicationFile">Host service desktop application file that describes the build result to download.</param>
        /// <param name="target">Data target (RAM, flash).</param>
        /// <param name="autoStart">Indicates whether to start the application automatically after having downloaded.</param>
        /// <param name="steerer">Allows customized interfacing with this component.</param>
        /// <param name="comparer">Allows to specify which comparer to use while checking the hardware topology and to hand over some information.</param>
        /// <returns>Download result.</returns>
        DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, ISteerer steerer, ITopologyComparer comparer);

		/// <summary>
        /// Downloads the application and provides some informational return.
        /// </summary>
        /// <param name="applicationFile">Host service desktop application file.</param>
        /// <param name="target">Data target (RAM, flash).</param>
        /// <param name="autoStart">Indicates whether to start the application automatically after having downloaded.</param>
        /// <param name="steerer">Allows customized interfacing with this component.</param>
        /// <param name="comparer">Allows to specify which comparer to use while checking the hardware topology and to hand over some information.</param>
        /// <param name="application">Defines the download result reference.</param>
		/// <returns>Download result.</returns>
        DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, ISteerer steerer, ITopologyComparer comparer, out IApplication application);

        /// <summary>
        /// Indicates progress of download.
		/// </summary>
        event EventHandler<DownloadProgressEventArgs> DownloadProgressed;
    }
}
