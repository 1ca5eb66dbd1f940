using System;

namespace torneTec.HostCoreServer.DownloadManagement.Plugins
{
    /// <summary>
    /// Lists kind of errors (or no error) that might occur while executing plugin interface methods.
    /// </summary>
    public enum PluginActionResult
    {
        /// <summary>
        /// No error.
        /// </summary>
        Success = 0,
        /// <summary>
        /// Exception of COM technology while accessing device (remote function calls).
        /// </summary>
        DeviceAccessError,
        /// <summary>
        /// Conversion error while reading the build registerset.
        /// </summary>
        BuildResultError,
        /// <summary>
        /// Exception by driver is thrown.
        /// </summary>
        InternalError,
    }
}
