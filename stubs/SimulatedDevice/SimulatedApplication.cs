// Stand-in for an application on a real-time device: made from a build descriptor by the SimulatedDownloadPlugin.
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.HostCoreServer.DownloadManagement;

namespace torneTec.Stubs.SimulatedDevice
{
    /// <summary>
    /// An application loaded onto a <see cref="SimulatedDevice"/>.
    /// </summary>
    public class SimulatedApplication : IApplication
    {
        private readonly string name;
        private readonly DateTime buildDate;
        private readonly string preDownloadFilePath;
        private readonly List<SimulatedApplicationPart> parts;
        private readonly Guid lowLevelId = Guid.NewGuid();
        private SimulationState state;

        internal SimulatedApplication(string name, DateTime buildDate, string preDownloadFilePath, List<SimulatedApplicationPart> parts)
        {
            this.name = name;
            this.buildDate = buildDate;
            this.preDownloadFilePath = preDownloadFilePath;
            this.parts = parts;
        }

        /// <summary>
        /// Gets the application name given by the build descriptor.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets or sets the simulation state.
        /// </summary>
        public SimulationState State
        {
            get { return this.state; }
            internal set { this.state = value; }
        }

        /// <summary>
        /// Gets the identifier the device gave this application.
        /// </summary>
        public object LowLevelId
        {
            get { return this.lowLevelId; }
        }

        /// <summary>
        /// Gets the build date given by the build descriptor.
        /// </summary>
        public DateTime BuildDate
        {
            get { return this.buildDate; }
        }

        /// <summary>
        /// Gets the full path of the build descriptor the application was downloaded from.
        /// </summary>
        public string PreDownloadFilePath
        {
            get { return this.preDownloadFilePath; }
        }

        /// <summary>
        /// Gets the <see cref="SimulatedApplicationPart"/>s, one a part file.
        /// </summary>
        public IEnumerable ApplicationParts
        {
            get { return this.parts; }
        }
    }
}
