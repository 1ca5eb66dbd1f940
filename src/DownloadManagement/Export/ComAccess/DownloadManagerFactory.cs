/*
 * Creates COM-facing download managers without referencing their implementation type. Each
 * overload hands AssemblyLoad.CreateObjectEx the full name of the ComAccess SteeredDownloadManager
 * plus an argument array, and returns the result as IDownloadManager. Because the type is named by
 * a string, renaming or moving it breaks creation only at run time.
 */
using torneTec.HostCoreServer.DeviceListProvider.ComAccess;
using torneTec.Common.AssemblyLoader;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement.ComAccess
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDownloadManagerFactory))]
    [ComVisible(true)]
    public class DownloadManagerFactory : IDownloadManagerFactory
    {
		/// <summary>
		/// Default constructor
		/// </summary>
		public DownloadManagerFactory()
		{
		}

        public IDownloadManager GetSteeredDownloadManager(IDeviceLinkInfo deviceLink)
        {
            return AssemblyLoad.CreateObjectEx<IDownloadManager>(
                "torneTec.HostCoreServer.DownloadManagement.ComAccess.SteeredDownloadManager", 
                new object[] { deviceLink });
        }

        /// <summary>
        /// Same as the one-argument overload, but the array carries deviceLink followed by
        /// recoverable, and that order must be kept.
        /// </summary>
        public IDownloadManager GetSteeredDownloadManager(IDeviceLinkInfo deviceLink, bool recoverable)
        {
            return AssemblyLoad.CreateObjectEx<IDownloadManager>(
                "torneTec.HostCoreServer.DownloadManagement.ComAccess.SteeredDownloadManager", 
                new object[] { deviceLink, recoverable });
        }
    }
}
