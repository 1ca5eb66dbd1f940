// Stand-in for a real-time device: it is not a device and reaches no hardware. It holds the
// I/O channels it is made with and the applications the SimulatedDownloadPlugin loads onto it.
using System.Collections.Generic;
using torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.Stubs.SimulatedDevice
{
    /// <summary>
    /// A simulated real-time device of the hardware generation "Simulator".
    /// </summary>
    public class SimulatedDevice : IDeviceLinkInfo
    {
        private readonly string name;
        private readonly IDictionary<string, string> ioChannels;
        private readonly List<SimulatedApplication> applications = new List<SimulatedApplication>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulatedDevice"/> class.
        /// </summary>
        /// <param name="name">Name of the device.</param>
        /// <param name="ioChannels">The I/O channels the device has: the type (e.g. CAN) by the channel name.</param>
        public SimulatedDevice(string name, IDictionary<string, string> ioChannels)
        {
            this.name = name;
            this.ioChannels = ioChannels;
        }

        /// <summary>
        /// Gets the hardware generation, "Simulator".
        /// </summary>
        public string HardwareGeneration
        {
            get { return "Simulator"; }
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        internal IDictionary<string, string> IOChannels
        {
            get { return this.ioChannels; }
        }

        internal List<SimulatedApplication> Applications
        {
            get { return this.applications; }
        }
    }
}
