using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement.ComAccess
{
	/// <summary>
	/// Represents the method that handles download progressed event.
	/// </summary>
	public delegate void DownloadProgressedEventListener(IDownloadProgressEventArgs args);
	/// <summary>
	/// Represents the method that handles application state changed event.
	/// </summary>
	public delegate void ApplicationStateChangedEventListener(IApplicationStateChangedEventArgs args);

	/// <summary>
	/// Provides the information of the application state has changed of within <see cref="IDownloadManager"/> object.
	/// </summary>
    [Guid("9668F732-729D-416b-ADF6-1835936DE6AA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IApplicationStateChangedEventArgs
	{
		/// <summary>
		/// Gets the related <c>Application</c> object of the event.
		/// </summary>
		IApplication Application { get; }

		/// <summary>
		/// Gets the <c>ApplicationAction</c> that indicates what has changed.
		/// </summary>
		ApplicationAction Action { get; }
	}

	/// <summary>
	/// User defined object for compatibility message transfer.
	/// </summary>
    [Guid("14417B28-FB39-47df-BDCE-DF7F4AF1CB89")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ICompatibilityMsgContainer
    {
        /// <summary>
        /// Provides currently hold compatibility messages to caller.
		/// </summary>
		IList SubmitMessages();
    }

	/// <summary>
	/// Represents the Download manager interface.
	/// </summary>
	[Guid("A1D2B8C7-DD71-4853-A0CF-847DE8BB1F89")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDownloadManager : IDisposable
	{
        /// <summary>
        /// Downloads the application.
		/// </summary>
        /// <param name="applicationFile">Host service desktop application file that describes the build result to download.</param>
		/// <param name="target">Data target (RAM, flash).</param>
        /// <param name="autoStart">Indicates whether to start the application automatically after having downloaded.</param>
        /// <param name="steerer">Allows customized interfacing.</param>
		/// <returns>Download result.</returns>
        DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, IDownloadSteerer steerer);

		/// <summary>
		/// Downloads the application and provides some informational return.
		/// </summary>
        /// <param name="applicationFile">Host service desktop application file that describes the build result to download.</param>
		/// <param name="target">Data target (RAM, flash).</param>
        /// <param name="autoStart">Indicates whether to start the application automatically after having downloaded.</param>
        /// <param name="steerer">Allows customized interfacing.</param>
		/// <param name="appl">Takes the download result object reference.</param>
		/// <returns>Download result.</returns>
        DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, IDownloadSteerer steerer, out IApplication appl);

        /// <summary>
        /// Gets all loaded applications.
		/// </summary>
        /// <returns>Collection of actually loaded applications.</returns>
        IEnumerable GetLoadedApplications();
        /// <summary>
        /// Returns a load <see cref="IApplication"/> that matches with given application file. 
        /// </summary>
        /// <param name="applicationFile">Path to build result object file (BuildDescriptor.xml).</param>
        /// <returns>Loaded application or <c>null</c> if no matching application found.</returns>
        IApplication GetLoadedApplication(string applicationFile);

        /// <summary>
        /// Starts an application.
		/// </summary>
		/// <param name="appl">Application to start.</param>
		/// <returns>
		/// <code>true</code> if succeeded, <code>false</code> otherwise.
		/// </returns>
        bool StartApplication(IApplication appl);

        /// <summary>
        /// Stops an application.
		/// </summary>
		/// <param name="appl">Application to stop.</param>
		/// <returns>
		/// <code>true</code> if succeeded, <code>false</code> otherwise.
		/// </returns>
        bool StopApplication(IApplication appl);

        /// <summary>
        /// Unloads an application.
		/// </summary>
		/// <param name="appl">Application to unload.</param>
		/// <returns>
		/// <code>true</code> if succeeded, <code>false</code> otherwise.
		/// </returns>
        bool UnloadApplication(IApplication appl);

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
		/// <remarks>
		/// Note that the dispose method is typically called by the COM (Unmanaged) environment. This is true
		/// when creating net components in VB6. Thus typically one can not rely on the right time and
		/// the dispose method may be called never!
		/// </remarks>
        void Dispose();
    }

	/// <summary>
	/// Provides a collection of event occurrence sources.
	/// </summary>
	/// <seealso cref="IDownloadManager"/>
	/// <seealso cref="IDownloadSteerer"/>
	[Guid("4AA3D9F0-D79A-4c31-B482-CA6B23EABE64")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDownloadManagerEventSources
	{
		/// <summary>
		/// Indicates progress of loading the application.
		/// </summary>
		/// <seealso cref="IDownloadProgressEventArgs"/>
		/// <seealso cref="DownloadProgressedEventListener"/>
		void DownloadProgressed(IDownloadProgressEventArgs args);
		/// <summary>
		/// Gets triggered when application state changed.
		/// </summary>
		/// <seealso cref="IApplicationStateChangedEventArgs"/>
		/// <seealso cref="ApplicationStateChangedEventListener"/>
		void ApplicationStateChanged(IApplicationStateChangedEventArgs args);
	}

	/// <summary>
	/// Interface for <c>DownloadManager</c> factory.
	/// </summary>
    [Guid("A74262B5-B59C-4a8d-ACD8-80DABE1AE617")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDownloadManagerFactory
	{
		/// <summary>
		/// Creates a <c>IDownloadManager</c>.
		/// </summary>
        /// <returns>Download manager instance that provides non-interactive download functionality.</returns>
        IDownloadManager GetSteeredDownloadManager(DeviceListProvider.ComAccess.IDeviceLinkInfo deviceLink);

        /// <summary>
        /// Creates a <c>IDownloadManager</c>.
        /// </summary>
        /// <returns>Download manager instance that provides non-interactive download functionality.</returns>
        IDownloadManager GetSteeredDownloadManager(DeviceListProvider.ComAccess.IDeviceLinkInfo deviceLink, bool recoverable);
    }

	/// <summary>
    /// Represents the functionality of the <see cref="IDownloadManager">IDownloadManager</see> class.
	/// </summary>
    [Guid("64FAEA82-C5D0-4a54-8502-4DA2D936190B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDownloadProgressEventArgs
	{
		/// <summary>
		/// Returns the current progress.
		/// </summary>
		int Progress { get; }

		/// <summary>
		/// Gets the <c>DownloadStatus</c> of the current download process.
		/// </summary>
		DownloadStatus Status { get; }

		/// <summary>
		/// Gets the related <c>Application</c> instance that is processed.
		/// </summary>
		IApplication Application { get; }
	}

	/// <summary>
	/// Interface used to participate in the userSteered method invocation of the <c>IDownloadManager</c>.
	/// Clients which provide this type of interface to the download manager will receive data
	/// about the download result and may create appropriate action.
	/// </summary>
    [Guid("E4C602AF-5732-4934-B1DC-FAFF466D57AE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDownloadSteerer
	{
		/// <summary>
		/// Load <c>appl</c> after unloading of an incompatible application version has been executed.
		/// </summary>
        bool ReloadApplication(IApplication appl);

		/// <summary>
        /// Indicates that the target hardware is incompatible to build data.
		/// </summary>
        DownloadProceeding HardwareIncompatible(IncompatibilityClasses incompatibility, ICompatibilityMsgContainer messageContainer);

		/// <summary>
		/// Unloads possibly conflicting archives (applications).
		/// </summary>
		/// <remarks>
        /// Method will only be called if task
		/// not already active.
		/// </remarks>
        bool UnloadConflictingApplications(IEnumerable applications);
	}
}
