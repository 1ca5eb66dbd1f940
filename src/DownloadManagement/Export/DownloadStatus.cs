using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
	/// <summary>
	/// Status of the download process.
	/// </summary>
	[Serializable]
    [ComVisible(true)]
    [Guid("6DD699DF-E14F-438d-8376-5AE09BDFF8B9")]
    public enum DownloadStatus
	{
		/// <summary>
		/// Download is running.
		/// </summary>
        DownloadRunning,
		/// <summary>
		/// Download is finished.
		/// </summary>
        DownloadFinished,
		/// <summary>
		/// Download failed.
		/// </summary>
        DownloadFailed,
	}
}
