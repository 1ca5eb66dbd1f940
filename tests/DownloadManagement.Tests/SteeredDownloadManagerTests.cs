/*
 * Drives the download manager from DownloadMgrFactory against a SimulatedDevice, using build
 * descriptors that BuildFolder writes into a temporary folder. xUnit makes a new instance for each
 * test, so each test starts with an empty device and a new folder, which Dispose deletes. The
 * shared steerer answers FixIssues and agrees to unload and reload, and its Questions log lets a
 * test check which questions the manager asked and in what order. Tests that need another answer
 * first use their own RecordingSteerer, so the shared log holds only the later download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using torneTec.HostCoreServer.DeviceListProvider;
using torneTec.Stubs.SimulatedDevice;
using Xunit;

namespace torneTec.HostCoreServer.DownloadManagement.Tests
{
    public sealed partial class SteeredDownloadManagerTests : IDisposable
    {
        private readonly BuildFolder folder = new BuildFolder();
        /// <summary>
        /// These two channels decide every compatibility case: CAN1:CAN matches, CAN2 is missing
        /// and ADC1:CAN has the wrong type.
        /// </summary>
        private readonly SimulatedDevice device = new SimulatedDevice(
            "Sim", new Dictionary<string, string> { { "CAN1", "CAN" }, { "ADC1", "ADC" } });
        /// <summary>
        /// Its Questions log grows over all downloads of one test, which is why the assertions list
        /// every question asked so far.
        /// </summary>
        private readonly RecordingSteerer steerer = new RecordingSteerer(DownloadProceeding.FixIssues, true, true);

        public void Dispose()
        {
            this.folder.Dispose();
        }

        [Fact]
        public void GetsManagerForDeviceLinkOrThrowsWithoutPlugin()
        {
            DownloadMgrFactory factory = new DownloadMgrFactory();
            using (IDownloadManager manager = factory.GetDownloadManager(this.device))
            using (IDownloadManager recoverable = factory.GetDownloadManager(this.device, true))
            {
                Assert.Empty(manager.GetLoadedApplications());
                Assert.Empty(recoverable.GetLoadedApplications());
            }

            // OtherLink reports the generation MicroAutoBox, for which no download plugin exists,
            // and the test expects that name in the exception text.
            DownloadException e = Assert.Throws<DownloadException>(delegate { factory.GetDownloadManager(new OtherLink()); });
            Assert.Contains("MicroAutoBox", e.Message);
        }

        [Fact]
        public void DownloadsToFlashOrRamWithProgressEvents()
        {
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                List<DownloadProgressEventArgs> progress = new List<DownloadProgressEventArgs>();
                manager.DownloadProgressed += delegate(object sender, DownloadProgressEventArgs e) { progress.Add(e); };
                IApplication engine;
                // The one part and CAN1:CAN are compatible, so no issue event comes before the
                // part's progress event; autoStart true leaves the application Running.
                Assert.Equal(DownloadResult.Success, manager.Download(
                    this.folder.Write("engine.xml", "Engine", "Simulator", true, "CAN1:CAN"), DownloadTarget.Flash, true, this.steerer, null, out engine));
                Assert.Equal("Engine", engine.Name);
                Assert.Equal(SimulationState.Running, engine.State);
                // Two events: (0 + 1) * 100 / 1 = 100 for the one part, whose message names the
                // part file and the target, then DownloadFinished.
                Assert.Equal(2, progress.Count);
                Assert.Equal(DownloadStatus.DownloadRunning, progress[0].Status);
                Assert.Equal("engine.rta written to Flash", progress[0].Message);
                Assert.Equal(DownloadStatus.DownloadFinished, progress[1].Status);
                Assert.Equal(100, progress[1].Progress);

                IApplication brake;
                Assert.Equal(DownloadResult.Success, manager.Download(
                    this.folder.Write("brake.xml", "Brake", "Simulator", true), DownloadTarget.Ram, false, this.steerer, null, out brake));
                Assert.Equal(SimulationState.Ready, brake.State);

                // Writes a valid descriptor, then overwrites it with cut-off XML, so the plugin
                // fails while reading the descriptor and the result is Error.
                string broken = this.folder.Write("broken.xml", "Broken", "Simulator", true);
                File.WriteAllText(broken, "<BuildDescriptor Name=");
                Assert.Equal(DownloadResult.Error, manager.Download(broken, DownloadTarget.Ram, false, this.steerer, null));
                // None of the three downloads asked anything: all were compatible, and Engine and
                // Brake have different names, so neither conflicts with the other.
                Assert.Empty(this.steerer.Questions);
            }
        }

        [Fact]
        public void MissingPartFileGivesErrorAndLoadsNothing()
        {
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                List<DownloadProgressEventArgs> progress = new List<DownloadProgressEventArgs>();
                manager.DownloadProgressed += delegate(object sender, DownloadProgressEventArgs e) { progress.Add(e); };
                // withPart false leaves engine.rta unwritten, so reading the part fails and a
                // single DownloadFailed event with progress 0 * 100 / 1 = 0 names it.
                Assert.Equal(DownloadResult.Error, manager.Download(
                    this.folder.Write("engine.xml", "Engine", "Simulator", false), DownloadTarget.Ram, false, this.steerer, null));
                Assert.Equal(DownloadStatus.DownloadFailed, Assert.Single(progress).Status);
                Assert.Contains("engine.rta", progress[0].Message);
                Assert.Empty(manager.GetLoadedApplications());
            }
        }

        [Fact]
        public void SteersHardwareIncompatibility()
        {
            // CAN2 is missing and ADC1 has the wrong type, so both kinds are expected in the
            // single question.
            string engine = this.folder.Write("engine.xml", "Engine", "Simulator", true, "CAN2:CAN", "ADC1:CAN");
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                RecordingSteerer aborting = new RecordingSteerer(DownloadProceeding.Abort, true, true);
                // Abort from the steerer ends the download as Abort, and nothing is loaded.
                Assert.Equal(DownloadResult.Abort, manager.Download(engine, DownloadTarget.Ram, false, aborting, null));
                Assert.Equal(new string[] { "Incompatible MissingIO, IncompatibleIO" }, aborting.Questions);
                Assert.Empty(manager.GetLoadedApplications());

                // The same descriptor with FixIssues succeeds after the same question.
                Assert.Equal(DownloadResult.Success, manager.Download(engine, DownloadTarget.Ram, false, this.steerer, null));
                Assert.Equal(new string[] { "Incompatible MissingIO, IncompatibleIO" }, this.steerer.Questions);
                Assert.Single(manager.GetLoadedApplications());
            }
        }

        [Fact]
        public void IncompatibleSystemGivesErrorWithoutAsking()
        {
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                // Generation MicroAutoBox differs from the device's Simulator, so the plugin
                // reports IncompatibleSystem and does not check the I/O channels; the test expects
                // Error and no question asked.
                Assert.Equal(DownloadResult.Error, manager.Download(
                    this.folder.Write("engine.xml", "Engine", "MicroAutoBox", true, "CAN2:CAN"), DownloadTarget.Ram, false, this.steerer, null));
                Assert.Empty(this.steerer.Questions);
                Assert.Empty(manager.GetLoadedApplications());
            }
        }

        [Fact]
        public void SteersConflictWithLoadedApplication()
        {
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                IApplication old;
                manager.Download(this.folder.Write("engine.xml", "Engine", "Simulator", true), DownloadTarget.Ram, true, this.steerer, null, out old);
                // A second descriptor with the same application name Engine, which the plugin
                // counts as a conflict with the loaded one.
                string newer = this.folder.Write("engine2.xml", "Engine", "Simulator", true);

                RecordingSteerer refusing = new RecordingSteerer(DownloadProceeding.Abort, false, false);
                // Refusing the unload aborts the download and leaves the old application loaded
                // and Running.
                Assert.Equal(DownloadResult.Abort, manager.Download(newer, DownloadTarget.Ram, false, refusing, null));
                Assert.Equal(new string[] { "Unload Engine" }, refusing.Questions);
                Assert.Same(old, Assert.Single(manager.GetLoadedApplications()));
                Assert.Equal(SimulationState.Running, old.State);

                IApplication loaded;
                // This time the unload is allowed: the old application ends Terminated, and the
                // loaded one comes from engine2.xml.
                Assert.Equal(DownloadResult.Success, manager.Download(newer, DownloadTarget.Ram, false, this.steerer, null, out loaded));
                Assert.Equal(new string[] { "Unload Engine" }, this.steerer.Questions);
                Assert.Equal(SimulationState.Terminated, old.State);
                Assert.Same(loaded, Assert.Single(manager.GetLoadedApplications()));
                Assert.EndsWith("engine2.xml", loaded.PreDownloadFilePath);
            }
        }

        [Fact]
        public void RecoverableManagerReloadsWhatItUnloaded()
        {
            string engine = this.folder.Write("engine.xml", "Engine", "Simulator", true);
            // Same name as engine.xml, so it conflicts, but it has no part file, so the download
            // fails after the old application has been unloaded.
            string broken = this.folder.Write("engine2.xml", "Engine", "Simulator", false);
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device, true))
            {
                manager.Download(engine, DownloadTarget.Flash, false, this.steerer, null);
                Assert.Equal(DownloadResult.Error, manager.Download(broken, DownloadTarget.Flash, false, this.steerer, null));
                // The unload question comes first, and the reload question follows only after the
                // download has failed; the reloaded application comes from engine.xml and is
                // Ready.
                Assert.Equal(new string[] { "Unload Engine", "Reload Engine" }, this.steerer.Questions);
                IApplication reloaded = Assert.Single(manager.GetLoadedApplications());
                Assert.Equal(engine, reloaded.PreDownloadFilePath);
                Assert.Equal(SimulationState.Ready, reloaded.State);
            }
        }

        [Fact]
        public void ManagerWithoutRecoverableReloadsNothing()
        {
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                manager.Download(this.folder.Write("engine.xml", "Engine", "Simulator", true), DownloadTarget.Ram, false, this.steerer, null);
                Assert.Equal(DownloadResult.Error, manager.Download(
                    this.folder.Write("engine2.xml", "Engine", "Simulator", false), DownloadTarget.Ram, false, this.steerer, null));
                // Without the second factory argument the unload is asked but no reload follows,
                // so the device ends empty.
                Assert.Equal(new string[] { "Unload Engine" }, this.steerer.Questions);
                Assert.Empty(manager.GetLoadedApplications());
            }
        }

        [Fact]
        public void ListsLoadedApplicationsAndFindsOneByDescriptor()
        {
            string brake = this.folder.Write("brake.xml", "Brake", "Simulator", true);
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                manager.Download(this.folder.Write("engine.xml", "Engine", "Simulator", true), DownloadTarget.Ram, false, this.steerer, null);
                manager.Download(brake, DownloadTarget.Ram, false, this.steerer, null);

                List<string> names = new List<string>();
                foreach (IApplication application in manager.GetLoadedApplications())
                {
                    names.Add(application.Name);
                }

                // The list follows the order of loading.
                Assert.Equal(new string[] { "Engine", "Brake" }, names);
                // The lookup takes a descriptor path, reads the application name from it and finds
                // the loaded application of that name.
                Assert.Equal(brake, manager.GetLoadedApplication(brake).PreDownloadFilePath);
                // gear.xml is written but never downloaded, so no loaded application has its name.
                Assert.Null(manager.GetLoadedApplication(this.folder.Write("gear.xml", "Gear", "Simulator", true)));
            }
        }

        [Fact]
        public void StartsStopsAndUnloadsWithEvents()
        {
            using (IDownloadManager manager = new DownloadMgrFactory().GetDownloadManager(this.device))
            {
                List<string> events = new List<string>();
                manager.ApplicationStateChanged += delegate(object sender, ApplicationEventArgs e) { events.Add(e.Action + " " + e.Application.State); };
                IApplication engine;
                manager.Download(this.folder.Write("engine.xml", "Engine", "Simulator", true), DownloadTarget.Ram, false, this.steerer, null, out engine);

                // Loaded without autoStart, so it is Ready: stop needs Running and fails, start
                // from Ready succeeds, a second start fails, stop and start again succeed, and
                // after the unload both a second unload and a start fail.
                Assert.False(manager.StopApplication(engine));
                Assert.True(manager.StartApplication(engine));
                Assert.False(manager.StartApplication(engine));
                Assert.True(manager.StopApplication(engine));
                Assert.True(manager.StartApplication(engine));
                Assert.True(manager.UnloadApplication(engine));
                Assert.False(manager.UnloadApplication(engine));
                Assert.False(manager.StartApplication(engine));
                // Only the successful calls raise events, five in all counting the load.
                Assert.Equal(
                    new string[] { "Loaded Ready", "SimStateChanged Running", "SimStateChanged Stopped", "SimStateChanged Running", "Unloaded Terminated" },
                    events);
            }
        }

        /// <summary>
        /// A device link of a generation that no plugin serves.
        /// </summary>
        private sealed class OtherLink : IDeviceLinkInfo
        {
            public string HardwareGeneration
            {
                get { return "MicroAutoBox"; }
            }
        }
    }
}
