/*
 * Builds download managers for the managed API. Both overloads ask AssemblyLoad.CreateObjectEx for
 * the type named in the string, passing the device link and, in the second overload, the
 * recoverable flag as an argument array.
 */
using torneTec.Common.AssemblyLoader;
using torneTec.HostCoreServer.DeviceListProvider;

namespace torneTec.HostCoreServer.DownloadManagement
{
	/// <summary>
	/// Factory of <c>DownloadManager</c> class.
	/// </summary>
	public class DownloadMgrFactory : IDownloadManagerFactory
	{
        public IDownloadManager GetDownloadManager(IDeviceLinkInfo deviceLink)
        {
            return AssemblyLoad.CreateObjectEx<IDownloadManager>(
                "torneTec.HostCoreServer.DownloadManagement.SteeredDownloadManager",
                new object[] { deviceLink });
        }

        /// <summary>
        /// The argument order is deviceLink then recoverable.
        /// </summary>
        public IDownloadManager GetDownloadManager(IDeviceLinkInfo deviceLink, bool recoverable)
        {
            return AssemblyLoad.CreateObjectEx<IDownloadManager>(
                "torneTec.HostCoreServer.DownloadManagement.SteeredDownloadManager",
                new object[] { deviceLink, recoverable });
        }
    }
}
