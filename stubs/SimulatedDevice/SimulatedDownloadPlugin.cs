// Stand-in for a device vendor's download plugin (hardware driver): it downloads build descriptors
// onto a SimulatedDevice, reading their part files but reaching no hardware.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.HostCoreServer.DeviceListProvider;
using torneTec.HostCoreServer.DownloadManagement;
using torneTec.HostCoreServer.DownloadManagement.Plugins;

namespace torneTec.Stubs.SimulatedDevice
{
    /// <summary>
    /// Download plugin of the hardware generation "Simulator". A build descriptor it downloads reads
    /// <c>&lt;BuildDescriptor Name="Engine" BuildDate="2026-11-20T08:00:00" HardwareGeneration="Simulator"&gt;</c>
    /// with <c>&lt;Part File="Engine.rta"/&gt;</c> (a file beside the descriptor) and <c>&lt;IO Name="CAN1" Type="CAN"/&gt;</c> children.
    /// </summary>
    [DownloadPlugin("Simulator")]
    public class SimulatedDownloadPlugin : IDownloadPlugin
    {
        private readonly SimulatedDevice device;
        private readonly Dictionary<string, string> requiredIO = new Dictionary<string, string>();
        private readonly List<SimulatedApplicationPart> parts = new List<SimulatedApplicationPart>();
        private string hardwareGeneration;
        private SimulatedApplication application;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulatedDownloadPlugin"/> class.
        /// </summary>
        /// <param name="deviceLink">The <see cref="SimulatedDevice"/> to work on.</param>
        public SimulatedDownloadPlugin(IDeviceLinkInfo deviceLink)
        {
            this.device = (SimulatedDevice)deviceLink;
        }

        /// <summary>
        /// Indicates progress of download.
        /// </summary>
        public event EventHandler<DownloadProgressEventArgs> DownloadProgressed;

        /// <summary>
        /// Occurs when application state changed.
        /// </summary>
        public event EventHandler<ApplicationEventArgs> ApplicationStateChanged;

        public PluginActionResult StartDownloadSession(string applicationFile)
        {
            this.EndDownloadSession();
            try
            {
                XElement descriptor = XDocument.Load(applicationFile).Element("BuildDescriptor");
                foreach (XElement part in descriptor.Elements("Part"))
                {
                    this.parts.Add(new SimulatedApplicationPart(Required(part, "File"), this.parts.Count));
                }

                foreach (XElement io in descriptor.Elements("IO"))
                {
                    this.requiredIO.Add(Required(io, "Name"), Required(io, "Type"));
                }

                this.hardwareGeneration = Required(descriptor, "HardwareGeneration");
                this.application = new SimulatedApplication(
                    Required(descriptor, "Name"),
                    XmlConvert.ToDateTime(Required(descriptor, "BuildDate"), XmlDateTimeSerializationMode.RoundtripKind),
                    Path.GetFullPath(applicationFile),
                    new List<SimulatedApplicationPart>(this.parts));
                return PluginActionResult.Success;
            }
            catch (Exception)
            {
                this.EndDownloadSession();
                return PluginActionResult.BuildResultError;
            }
        }

        public void EndDownloadSession()
        {
            this.requiredIO.Clear();
            this.parts.Clear();
            this.hardwareGeneration = null;
            this.application = null;
        }

        public PluginActionResult CheckHardwareCompatibility(ITopologyComparer comparer, out HardwareCompatibilityStates? compatibility)
        {
            HardwareCompatibilityStates states = HardwareCompatibilityStates.None;
            List<string> issues = new List<string>();
            if (this.hardwareGeneration != this.device.HardwareGeneration)
            {
                states = HardwareCompatibilityStates.IncompatibleSystem;
                issues.Add(String.Format("The build is for the hardware generation '{0}', the device is of '{1}'.", this.hardwareGeneration, this.device.HardwareGeneration));
            }
            else
            {
                foreach (KeyValuePair<string, string> io in this.requiredIO)
                {
                    string type;
                    if (!this.device.IOChannels.TryGetValue(io.Key, out type))
                    {
                        states |= HardwareCompatibilityStates.MissingIO;
                        issues.Add(String.Format("The I/O channel '{0}' ({1}) is missing.", io.Key, io.Value));
                    }
                    else if (type != io.Value)
                    {
                        states |= HardwareCompatibilityStates.IncomapatibleIO;
                        issues.Add(String.Format("The I/O channel '{0}' is {1}, the build needs {2}.", io.Key, type, io.Value));
                    }
                }
            }

            foreach (string issue in issues)
            {
                this.OnDownloadProgressed(new DownloadProgressEventArgs(this.application.Name, DownloadStatus.DownloadRunning, 0, issue));
            }

            compatibility = states == HardwareCompatibilityStates.None ? HardwareCompatibilityStates.Compatible : states;
            return PluginActionResult.Success;
        }

        public PluginActionResult CheckApplicationConflicts(out IEnumerable<IApplication> applications)
        {
            List<IApplication> conflicts = new List<IApplication>();
            foreach (SimulatedApplication loaded in this.device.Applications)
            {
                if (loaded.Name == this.application.Name)
                {
                    conflicts.Add(loaded);
                }
            }

            applications = conflicts;
            return PluginActionResult.Success;
        }

        public PluginActionResult Download(DownloadTarget target, bool autoStart, DownloadProceeding proceeding, out IApplication application)
        {
            application = null;
            string folder = Path.GetDirectoryName(this.application.PreDownloadFilePath);
            for (int i = 0; i < this.parts.Count; i++)
            {
                string part = this.parts[i].Name;
                try
                {
                    File.ReadAllBytes(Path.Combine(folder, part));
                }
                catch (IOException e)
                {
                    this.OnDownloadProgressed(new DownloadProgressEventArgs(
                        this.application.Name, DownloadStatus.DownloadFailed, i * 100 / this.parts.Count, String.Format("The part '{0}' cannot be read: {1}", part, e.Message)));
                    return PluginActionResult.BuildResultError;
                }

                this.OnDownloadProgressed(new DownloadProgressEventArgs(
                    this.application.Name, DownloadStatus.DownloadRunning, (i + 1) * 100 / this.parts.Count, String.Format("{0} written to {1}", part, target)));
            }

            this.application.State = autoStart ? SimulationState.Running : SimulationState.Ready;
            this.device.Applications.Add(this.application);
            this.OnDownloadProgressed(new DownloadProgressEventArgs(this.application, DownloadStatus.DownloadFinished, 100));
            this.OnApplicationStateChanged(new ApplicationEventArgs(ApplicationAction.Loaded, this.application));
            application = this.application;
            return PluginActionResult.Success;
        }

        public ICollection<IApplication> GetLoadedApplications()
        {
            return new List<IApplication>(this.device.Applications);
        }

        public IApplication GetLoadedApplication(string application)
        {
            string name = this.GetApplicationName(application);
            foreach (SimulatedApplication loaded in this.device.Applications)
            {
                if (loaded.Name == name)
                {
                    return loaded;
                }
            }

            return null;
        }

        public bool StartApplication(IApplication application)
        {
            return this.ChangeState(application as SimulatedApplication, SimulationState.Running, SimulationState.Ready, SimulationState.Stopped);
        }

        public bool StopApplication(IApplication application)
        {
            return this.ChangeState(application as SimulatedApplication, SimulationState.Stopped, SimulationState.Running);
        }

        public bool UnloadApplication(IApplication application)
        {
            SimulatedApplication loaded = application as SimulatedApplication;
            if (!this.device.Applications.Remove(loaded))
            {
                return false;
            }

            loaded.State = SimulationState.Terminated;
            this.OnApplicationStateChanged(new ApplicationEventArgs(ApplicationAction.Unloaded, loaded));
            return true;
        }

        public string GetApplicationName(string applicationFile)
        {
            try
            {
                return Required(XDocument.Load(applicationFile).Element("BuildDescriptor"), "Name");
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string GetDeviceName()
        {
            return this.device.Name;
        }

        /// <summary>
        /// Ends an open download session.
        /// </summary>
        public void Dispose()
        {
            this.EndDownloadSession();
        }

        private static string Required(XElement element, string attribute)
        {
            XAttribute value = element.Attribute(attribute);
            if (value == null)
            {
                throw new FormatException(String.Format("The attribute '{0}' of '{1}' is missing.", attribute, element.Name));
            }

            return value.Value;
        }

        private bool ChangeState(SimulatedApplication loaded, SimulationState state, params SimulationState[] from)
        {
            if (!this.device.Applications.Contains(loaded) || Array.IndexOf(from, loaded.State) < 0)
            {
                return false;
            }

            loaded.State = state;
            this.OnApplicationStateChanged(new ApplicationEventArgs(ApplicationAction.SimStateChanged, loaded));
            return true;
        }

        private void OnDownloadProgressed(DownloadProgressEventArgs e)
        {
            EventHandler<DownloadProgressEventArgs> handler = this.DownloadProgressed;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnApplicationStateChanged(ApplicationEventArgs e)
        {
            EventHandler<ApplicationEventArgs> handler = this.ApplicationStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
