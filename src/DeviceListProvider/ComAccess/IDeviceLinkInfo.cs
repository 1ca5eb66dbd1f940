using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DeviceListProvider.ComAccess
{
    /// <summary>
    /// Describes the link to a real-time device for COM clients.
    /// </summary>
    [Guid("558881DE-CBF4-441A-82F9-48D6F8260B39")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDeviceLinkInfo : DeviceListProvider.IDeviceLinkInfo
    {
    }
}
