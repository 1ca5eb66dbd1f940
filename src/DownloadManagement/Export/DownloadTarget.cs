using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
	/// Kinds of application data target, RAM or flash.
    /// </summary>
	[Serializable]
    [ComVisible(true)]
    [Guid("D93ECC84-B35C-41a5-A171-899B7738CD33")]
    public enum DownloadTarget
    {
        /// <summary>
        /// Ram is 0 and Flash is 1. COM clients depend on these values.
        /// </summary>
        Ram,
		Flash,
    }
}
