/*
 * Describes a loaded application as seen by both managed and COM callers: its name, simulation
 * state, an untyped low-level identifier, a pre-download file path and its parts.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DownloadManagement
{
    [Guid("7C6DD371-55E4-42dc-B61A-ED58959C489E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IApplication
    {
        [ComVisible(true)]
        string Name { get; }
        [ComVisible(true)]
        SimulationState State { get; }

		[ComVisible(true)]
        object LowLevelId { get; }

        /// <summary>
        /// Excluded from COM, so COM clients cannot read the build date.
        /// </summary>
        [ComVisible(false)]
        DateTime BuildDate { get; }
        [ComVisible(true)]
        string PreDownloadFilePath { get; }

        [ComVisible(true)]
        System.Collections.IEnumerable ApplicationParts { get; }
    }
}
