/*
 * Describes one part of an application by name and an untyped low-level identifier, exposed to COM
 * as an IUnknown-based interface.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
	[Guid("AC22B737-5F1E-4E6A-86BF-54326F79E7B4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IApplicationPart
    {
        [ComVisible(true)]
        string Name { get; }

		[ComVisible(true)]
		object LowLevelId { get; }
    }
}
