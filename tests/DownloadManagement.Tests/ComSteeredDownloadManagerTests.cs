/*
 * Runs the download, steering and application handling flows through the COM-facing manager that
 * DownloadManagerFactory gives, sharing the folder and device fields of the other part of this
 * partial class. Events are subscribed on the concrete ComAccess.SteeredDownloadManager, whose
 * handlers take only the event arguments. The steerer here implements the COM IDownloadSteerer and
 * gets the issue texts through a message container as well as the incompatibility kinds.
 */
using System.Collections;
using System.Collections.Generic;
using torneTec.HostCoreServer.DownloadManagement.ComAccess;
using Xunit;

namespace torneTec.HostCoreServer.DownloadManagement.Tests
{
    public sealed partial class SteeredDownloadManagerTests
    {
        [Fact]
        public void DownloadsSteersAndHandlesApplicationsThroughCom()
        {
            // The device has CAN1 as CAN and ADC1 as ADC, so CAN2:CAN is a missing channel and
            // ADC1:CAN one of the wrong type, giving both MissingIO and IncompatibleIO.
            string engine = this.folder.Write("engine.xml", "Engine", "Simulator", true, "CAN2:CAN", "ADC1:CAN");
            // IgnoreIssues lets the download go on despite the two issues, so the test can go on
            // to the application calls.
            ComSteerer steerer = new ComSteerer(DownloadProceeding.IgnoreIssues);
            List<string> events = new List<string>();
            using (ComAccess.IDownloadManager manager = new DownloadManagerFactory().GetSteeredDownloadManager(this.device))
            {
                // The cast reaches the events, which the test reads through this concrete type
                // rather than through the COM interface.
                ComAccess.SteeredDownloadManager sources = (ComAccess.SteeredDownloadManager)manager;
                sources.DownloadProgressed += delegate(IDownloadProgressEventArgs args) { events.Add(args.Status + " " + args.Progress); };
                sources.ApplicationStateChanged += delegate(IApplicationStateChangedEventArgs args) { events.Add(args.Action + " " + args.Application.State); };

                IApplication application;
                Assert.Equal(DownloadResult.Success, manager.Download(engine, DownloadTarget.Flash, false, steerer, out application));
                // Each message names one of the two offending channels, CAN2 for the missing one
                // and ADC1 for the mistyped one.
                Assert.Equal(IncompatibilityClasses.MissingIO | IncompatibilityClasses.IncompatibleIO, steerer.Incompatibility);
                Assert.Equal(2, steerer.Messages.Count);
                Assert.Contains("CAN2", (string)steerer.Messages[0]);
                Assert.Contains("ADC1", (string)steerer.Messages[1]);

                Assert.Same(application, Assert.Single(manager.GetLoadedApplications()));
                Assert.Same(application, manager.GetLoadedApplication(engine));
                Assert.True(manager.StartApplication(application));
                Assert.True(manager.StopApplication(application));
                Assert.True(manager.UnloadApplication(application));
                Assert.Empty(manager.GetLoadedApplications());
                // Traced for one part and two issues: one DownloadRunning 0 per issue text, then
                // (0 + 1) * 100 / 1 = 100 for the single part, DownloadFinished 100, Loaded Ready
                // because autoStart is false, then one event for each of start, stop and unload.
                Assert.Equal(
                    new string[] { "DownloadRunning 0", "DownloadRunning 0", "DownloadRunning 100", "DownloadFinished 100", "Loaded Ready", "SimStateChanged Running", "SimStateChanged Stopped", "Unloaded Terminated" },
                    events);
            }
        }

        [Fact]
        public void SteererAbortsDownloadThroughCom()
        {
            ComSteerer steerer = new ComSteerer(DownloadProceeding.Abort);
            using (ComAccess.IDownloadManager manager = new DownloadManagerFactory().GetSteeredDownloadManager(this.device, true))
            {
                // Only CAN2 is required and missing here, and the steerer answers Abort, so the
                // download ends as Abort with nothing loaded.
                Assert.Equal(DownloadResult.Abort, manager.Download(
                    this.folder.Write("engine.xml", "Engine", "Simulator", true, "CAN2:CAN"), DownloadTarget.Ram, false, steerer));
                Assert.Equal(IncompatibilityClasses.MissingIO, steerer.Incompatibility);
                Assert.Empty(manager.GetLoadedApplications());
            }
        }

        /// <summary>
        /// Records the incompatibility and messages it is handed and answers the hardware question
        /// with the proceeding it was made with; it refuses both unloading and reloading.
        /// </summary>
        private sealed class ComSteerer : IDownloadSteerer
        {
            private readonly DownloadProceeding proceeding;
            private IncompatibilityClasses incompatibility;
            /// <summary>
            /// Stays null until HardwareIncompatible has been called.
            /// </summary>
            private IList messages;

            public ComSteerer(DownloadProceeding proceeding)
            {
                this.proceeding = proceeding;
            }

            public IncompatibilityClasses Incompatibility
            {
                get { return this.incompatibility; }
            }

            public IList Messages
            {
                get { return this.messages; }
            }

            public bool ReloadApplication(IApplication appl)
            {
                return false;
            }

            public DownloadProceeding HardwareIncompatible(IncompatibilityClasses incompatibility, ICompatibilityMsgContainer messageContainer)
            {
                this.incompatibility = incompatibility;
                // The messages are taken while the call lasts, so the test can read them after the
                // download returns.
                this.messages = messageContainer.SubmitMessages();
                return this.proceeding;
            }

            public bool UnloadConflictingApplications(IEnumerable applications)
            {
                return false;
            }
        }
    }
}
