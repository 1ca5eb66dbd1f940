namespace torneTec.HostCoreServer.DeviceListProvider
{
    /// <summary>
    /// Describes the link to a real-time device.
    /// </summary>
    public interface IDeviceLinkInfo
    {
        /// <summary>
        /// Gets the hardware generation (family) of the device, which selects its download plugin.
        /// </summary>
        string HardwareGeneration { get; }
    }
}
