using System;
using System.Collections.Generic;

using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.DeviceListProvider;

namespace torneTec.HostCoreServer.DownloadManagement.Plugins
{
    /// <summary>
    /// Defines the download process that takes places whithin a download manager and plugin.
    /// </summary>
    /// <remarks>
    /// Generally it is important that the first step we have to do should be to make sure that
    /// we're speaking the same language with the plugin and target hardware, and vice versa.
    /// To do that, all host service hardware drivers require plugin <see cref="StartDownloadSession"/>,
    /// as well as <see cref="Download"/> as final step of the download process "to be called once".
    /// </remarks>
    public interface IDownloadPlugin : IApplicationHandlingPlugin, IDisposable
    {
        /// <summary>
        /// Starts your session with the plugin.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method must be implemented and called before anyother contact is made with the plugin 
        /// because the inherited download management calls this method before detecting target
        /// hardware resources and checking for resource allocations in the first place.
        /// This message is a hint addressed to the plugin, that clients are about do download and
		/// wants to get access to the target.
		/// </para>
        /// <para>
        /// Here you should prepare the plugin for the download, accessing target resources 
        /// and creating caches as well as retrieve all information that is necessary for the
        /// other methods of this interface.
        /// If you choose not to implement its behavior you have to provide default code
        /// and return <c>true</c>.
        /// </para>
        /// </remarks>
        /// <param name="applicationFile">Provides the executable build result file, i.e. *.hs[*].xml</param>
		PluginActionResult StartDownloadSession(string applicationFile);

        /// <summary>
        /// Finalizes your work with respect to server/client session and frees all resources bound by this business.
        /// </summary>
        void EndDownloadSession();

        /// <summary>
        /// Checks hardware compatibility of the build result against the target hardware.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Hardware compatibility check will initiate host service provided device and application access.
        /// </para>
        /// <para>
        /// The plugin is not forced to report any incompatibility, as well as
        /// the download may not fail if an incompatibility is detected. What is more
        /// this method is called before the device is accessed by the host service so that
        /// this method call may not be used to actually handle incompatibilities detected.
        /// Thus this call must not be mandatory, if its functionality is not required at all.
        /// If you choose not to implement this method you have to provide default code
        /// and return <c>true</c>. As well as <paramref name="compatibility"/> must not be set.
        /// </para>
        /// <para>
        /// What is more the simple <paramref name="compatibility"/> word is passed as
        /// bit mask to the download manager. So the manager will use this information
        /// instead of accessing the device itself and probably may fail as ever.
        /// What's about all this for the other tools (which do not share this technology)?
        /// Well, it's just <see cref="DownloadException">exception handling</see>.
        /// </para>
        /// </remarks>
        /// <returns>Bit mask in cases of partial incompatibility (not for <see cref="HardwareCompatibilityStates.IncompatibleSystem">IncompatibleSystem</see>), indicates which category(ies) is(are) incompatible, see <see cref="HardwareCompatibilityStates">HardwareCompatibilityStates</see>.</returns>
        PluginActionResult CheckHardwareCompatibility(ITopologyComparer comparer, out HardwareCompatibilityStates? compatibility);

        /// <summary>
        /// Checks for conflicts with running applications.
        /// </summary>
        /// <remarks>This check is used to detect plugin managed hardware applications.
        /// In case of conflicting such applications are detected, user must confirm
        /// unloading those ones. This use case is implemented directly by the download manager.</remarks>
        /// <seealso cref="PluginActionResult"/>
        PluginActionResult CheckApplicationConflicts(out IEnumerable<IApplication> applications);

        /// <summary>
        /// This method is the plugin driver access. 
        /// </summary>
        /// <remarks>
        /// Here the plugin will do the actual download task using information that has accumulated
        /// in previous steps of the download process.
        /// The method is called if the plugin is supposed to access the target hardware, i.e.
        /// after the session has been started by means of <see cref="StartDownloadSession"/>.
        /// </remarks>
        PluginActionResult Download(DownloadTarget target, bool autoStart, DownloadProceeding proceeding, out IApplication application);

		/// <summary>
		/// Indicates progress of download.
		/// </summary>
        /// <seealso cref="DownloadProgressEventArgs"/>
        event EventHandler<DownloadProgressEventArgs> DownloadProgressed;

        /// <summary>
        /// Logical name of application depends on hardware vendor. Use this method to determine
        /// name of the application during download manager method <see cref="HostCoreServer.DownloadManagement.IApplicationHandling.GetLoadedApplication(string)">GetLoadedApplication()</see>.
        /// </summary>
        string GetApplicationName(string applicationFile);

        /// <summary>
        /// Device name vendor specific. Use this method to determine device name in 
        /// download tool messages, excluding previous applications, download messages,
        /// debug and Experiment Guide handling.
        /// </summary>
        string GetDeviceName();
    }

    /// <summary>
    /// Lists bitmask of hardware resources that indicate whether a build result is compatible with the target hardware system.
    /// </summary>
    [Flags]
    public enum HardwareCompatibilityStates
    {
	    /// <summary>
		/// No incompatibility detected.
		/// </summary>
		None = 0,
        /// <summary>
        /// Compatible is its own bit, so None (0) and Compatible (1) are different answers. Bit
        /// values here do not line up with IncompatibilityClasses: MissingIO is 0x2 here but 0x1
        /// there, and IncomapatibleIO is 0x4 here where IncompatibleIO is 0x2 there. Converting
        /// between the two enums therefore needs an explicit mapping, not a cast. For example,
        /// casting MissingIO (2) to IncompatibilityClasses gives IncompatibleIO (2), and casting
        /// IncomapatibleIO (4) gives an undefined value. CheckHardwareCompatibility returns this
        /// type as a nullable out value. A null result is distinct from None and from every flag,
        /// so callers should test HasValue before reading bits.
        /// </summary>
        Compatible = 1,
	    /// <summary>
		/// System is compatible but at least one required device I/O configuration is not present in the actual system.
		/// </summary>
		MissingIO = 0x2,
		/// <summary>
		/// System is compatible but device I/O configuration is not build compatible.
		/// </summary>
		IncomapatibleIO = 0x4,

        /// <summary>
        /// IncompatibleSystem takes the separate bit 0x8. The remarks on CheckHardwareCompatibility
        /// restrict the bit mask to partial incompatibility, and this value is excluded from that.
        /// Because several bits may be set at once, test each flag with a mask rather than with
        /// equality. For example, MissingIO | IncomapatibleIO is 6, so (state &amp; MissingIO) != 0
        /// is true while state == MissingIO is false. Keep each member a distinct power of two so
        /// that combined values stay unambiguous, and add new members above 0x8.
        /// </summary>
        IncompatibleSystem = 0x8,
    }
}
