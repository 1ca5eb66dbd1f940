namespace torneTec.HostCoreServer.DownloadManagement
{
	/// <summary>
	/// Interface for <c>DownloadManager</c> factory.
	/// </summary>
	public interface IDownloadManagerFactory
	{
		/// <summary>
		/// Creates a <c>IDownloadManager</c>.
		/// </summary>
        /// <returns>Download manager instance that provides non-interactive download functionality.</returns>
        IDownloadManager GetDownloadManager(DeviceListProvider.IDeviceLinkInfo deviceLink);

        /// <summary>
        /// Creates a <c>IDownloadManager</c>.
        /// </summary>
        /// <returns>Download manager instance that provides non-interactive download functionality.</returns>
        IDownloadManager GetDownloadManager(DeviceListProvider.IDeviceLinkInfo deviceLink, bool recoverable);
    }
}
