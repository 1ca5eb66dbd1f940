using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
    /// Kinds of actions that may trigger <see cref="IApplicationHandling.ApplicationStateChanged"/> event. 
    /// </summary>
    [Guid("6E1758AC-219D-4407-A671-761A8D1C5AE3")]
	[Serializable]
    [ComVisible(true)]
    public enum ApplicationAction
	{
        /// <summary>
        /// COM clients see the numeric values, so add new members at the end rather than
        /// reordering.
        /// </summary>
        Loaded = 0,
		SimStateChanged,
        Unloaded,
	}
}
