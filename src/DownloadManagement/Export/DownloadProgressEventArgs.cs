using System;

namespace torneTec.HostCoreServer.DownloadManagement
{
	/// <summary>
	/// Holds the information about download progress.
	/// </summary>
	[Serializable]
	public class DownloadProgressEventArgs : EventArgs
	{
		private readonly DownloadStatus status;
		private readonly int progress;
		private readonly IApplication application;
		private readonly string applName;
		/// <summary>
		/// Defaults to empty, so Message is null only if the four-argument constructor is given
		/// null.
		/// </summary>
		private readonly string message = String.Empty;

        /// <summary>
        /// Progress stays 0 here, unlike the COM args class, which uses -1 when progress is not
        /// given.
        /// </summary>
        public DownloadProgressEventArgs(string applName, DownloadStatus status)
		{
			this.applName = applName;
			this.status = status;
		}

        public DownloadProgressEventArgs(string applName, DownloadStatus status, int progress)
            : this(applName, status)
        {
            this.progress = progress;
        }

        /// <summary>
        /// application.Name is read before the body runs, so a null application throws
        /// NullReferenceException.
        /// </summary>
        public DownloadProgressEventArgs(IApplication application, DownloadStatus status, int progress)
            : this(application.Name, status, progress)
        {
            this.application = application;
        }

        public DownloadProgressEventArgs(string applName, DownloadStatus status, int progress, string message)
            : this(applName, status, progress)
        {
			this.message = message;
		}

        /// <summary>
        /// Marked obsolete with error true, so any reference fails to compile. The getter returns a
        /// fixed 0.
        /// </summary>
        [Obsolete("The DownloadManager is now created for a specific results. Thus all events relate to this device.", true)]
		public uint DeviceSerial
		{
			get
			{
				return 0;
			}
		}

        /// <summary>
        /// Returns the same value as ApplicationName.
        /// </summary>
        [Obsolete("Use ApplicationName property instead", false)]
        public string Application
        {
            get
            {
                return this.applName;
            }
        }


        /// <summary>
        /// Returns the name of the application download progress is related to.
        /// </summary>
        /// <remarks>Strictly speaking the name of the build result file.</remarks>
        public string ApplicationName
        {
            get
            {
                return this.applName;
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
        /// Marked obsolete with error true, so any reference fails to compile. The getter always
        /// returns an empty string.
        /// </summary>
        [Obsolete("Use Message property instead", true)]
        public string ErrorMessage
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Returns a download state related message.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }
        }
    }
}
