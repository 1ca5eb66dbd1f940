/*
 * Holds one immutable snapshot of download progress for COM clients: a status, a progress number
 * and, in one form, the application being processed. The fields are set only in the constructors
 * and read back unchanged through IDownloadProgressEventArgs, which COM callers must use because
 * no class interface is generated.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement.ComAccess
{
	/// <summary>
	/// Holds the information about download progress.
	/// </summary>
	[Guid("B6F46326-B04A-4e06-A59F-623B97854FC2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DownloadProgressEventArgs : IDownloadProgressEventArgs
	{
        private readonly DownloadStatus status;
        private readonly int progress;
        private readonly IApplication application;

		/// <summary>
		/// Status-only form: progress is set to -1 rather than left at the default 0, and
		/// application stays null.
		/// </summary>
		public DownloadProgressEventArgs(DownloadStatus status)
		{
            this.status = status;
            this.progress = -1;
		}

		/// <summary>
		/// Application stays null here; progress is stored as given with no range check, so 0 and
		/// negative values pass through.
		/// </summary>
		public DownloadProgressEventArgs(DownloadStatus status, int progress)
		{
            this.status = status;
			this.progress = progress;
		}

		/// <summary>
		/// Chains to the two-value constructor for status and progress, then adds the application,
		/// which may be null.
		/// </summary>
		public DownloadProgressEventArgs(IApplication application, DownloadStatus status, int progress)
            : this(status, progress)
		{
            this.application = application;
		}

        /// <summary>
        /// Returns the current progress.
        /// </summary>
        public int Progress
        {
            get
            {
                return this.progress;
            }
        }

        /// <summary>
        /// Returns the current download status
        /// </summary>
        public DownloadStatus Status
        {
            get
            {
                return this.status;
            }
        }

        /// <summary>
        /// Gets the related application of the event.
        /// </summary>
        public IApplication Application
        {
            get
            {
                return this.application;
            }
        }
	}
}
