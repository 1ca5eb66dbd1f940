using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
    /// The structure specifies the kind of incompatibility of a build result object to be downloaded or its build hardware description contained within.
    /// </summary>
	[Serializable]
    [ComVisible(true)]
    [Flags]
    [Guid("CF89AB78-573F-49e6-905F-B926471C7ABA")]
    public enum IncompatibilityClasses
    {
		/// <summary>
		/// No incompatibility detected.
		/// </summary>
        None = 0,
		/// <summary>
		/// System is compatible but at least one required device I/O configuration is not present in the actual system.
		/// </summary>
		MissingIO = 0x1,
		/// <summary>
		/// System is compatible but device I/O configuration is not build compatible.
		/// </summary>
		IncompatibleIO = 0x2,
	}
}
