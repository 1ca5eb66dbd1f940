using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
    /// Lists all possible actions to be taken after requesting a download preparation.
    /// </summary>
    [Guid("6A651009-FA61-4e9f-A87F-55D1FB7AA9A1")]
	[Serializable]
    [ComVisible(true)]
    public enum DownloadProceeding
	{
        /// <summary>
        /// Abort download, change of application required.
        /// </summary>
        Abort = 0,
		/// <summary>
		/// Remove issue, will most probably bring <see cref="IncompatibilityClasses.IncompatibleIO" />.
		/// </summary>
        FixIssues,
		/// <summary>
		/// Ignore issue, may result in <see cref="IncompatibilityClasses.MissingIO"/> and
        /// <see cref="IncompatibilityClasses.IncompatibleIO"/>.
		/// </summary>
        IgnoreIssues,
	}
}
