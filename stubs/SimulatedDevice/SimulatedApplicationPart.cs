// Stand-in for a part of an application on a real-time device: a part file named in the build descriptor.
using torneTec.HostCoreServer.DownloadManagement;

namespace torneTec.Stubs.SimulatedDevice
{
    /// <summary>
    /// A part of a <see cref="SimulatedApplication"/>.
    /// </summary>
    public class SimulatedApplicationPart : IApplicationPart
    {
        private readonly string name;
        private readonly int index;

        internal SimulatedApplicationPart(string name, int index)
        {
            this.name = name;
            this.index = index;
        }

        /// <summary>
        /// Gets the part file name.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets the index of the part within its application.
        /// </summary>
        public object LowLevelId
        {
            get { return this.index; }
        }
    }
}
