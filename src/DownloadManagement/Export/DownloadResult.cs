using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
    [Guid("15277D2D-15AC-4604-B454-97DD77DB17F5")]
    [Serializable]
	[ComVisible(true)]
    public enum DownloadResult
	{
        /// <summary>
        /// Success is implicitly 0, and Abort (1) and Error (2) follow by order.
        /// </summary>
        Success,
		/// <summary>
		/// The download has been aborted.
		/// </summary>
        Abort,
		/// <summary>
		/// Error occured.
		/// </summary>
        Error,
	}
}
