/*
 * Exposes the managed download manager to COM clients. Each call is forwarded to a manager
 * obtained from the factory, whose progress and state events are re-raised as COM events with
 * COM-side argument types. For each download, a private adapter stands between the manager and the
 * client's steerer: it forwards the steering questions and gathers the messages of progress events
 * raised during that download. When the hardware is incompatible, the adapter passes itself to the
 * client, so the client can read those messages while it answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DeviceListProvider.ComAccess;

namespace torneTec.HostCoreServer.DownloadManagement.ComAccess
{
    /// <summary>
    /// COM access to the <see cref="DownloadManagement.SteeredDownloadManager"/> of a device.
    /// </summary>
    [Guid("58EB3781-3E23-4D12-B6A6-9B5A532D7719")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IDownloadManagerEventSources))]
    [ComVisible(true)]
    public class SteeredDownloadManager : IDownloadManager
    {
        /// <summary>
        /// Created in the constructor and released in Dispose, and every operation of this wrapper
        /// goes through it.
        /// </summary>
        private readonly DownloadManagement.IDownloadManager manager;

        /// <summary>
        /// Initializes a new instance of the <see cref="SteeredDownloadManager"/> class.
        /// </summary>
        /// <param name="deviceLink">Link to the device to download to.</param>
        public SteeredDownloadManager(IDeviceLinkInfo deviceLink)
            : this(deviceLink, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SteeredDownloadManager"/> class.
        /// </summary>
        /// <param name="deviceLink">Link to the device to download to.</param>
        /// <param name="recoverable">Indicates whether applications unloaded for a failed download are offered to be loaded again.</param>
        public SteeredDownloadManager(IDeviceLinkInfo deviceLink, bool recoverable)
        {
            // The wrapper's own handlers are attached once here, before any per-download adapter,
            // and stay attached for the wrapper's life.
            this.manager = new DownloadMgrFactory().GetDownloadManager(deviceLink, recoverable);
            this.manager.DownloadProgressed += this.OnDownloadProgressed;
            this.manager.ApplicationStateChanged += this.OnApplicationStateChanged;
        }

        /// <summary>
        /// Indicates progress of loading the application.
        /// </summary>
        public event DownloadProgressedEventListener DownloadProgressed;

        /// <summary>
        /// Gets triggered when application state changed.
        /// </summary>
        public event ApplicationStateChangedEventListener ApplicationStateChanged;

        public DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, IDownloadSteerer steerer)
        {
            IApplication appl;
            return this.Download(applicationFile, target, autoStart, steerer, out appl);
        }

        public DownloadResult Download(string applicationFile, DownloadTarget target, bool autoStart, IDownloadSteerer steerer, out IApplication appl)
        {
            // A fresh adapter for each download keeps the messages of one download out of the next
            // download's compatibility question.
            SteererAdapter adapter = new SteererAdapter(steerer);
            // Subscribed before the download starts, so messages raised during the compatibility
            // check are already gathered when the client is asked about incompatible hardware.
            this.manager.DownloadProgressed += adapter.OnDownloadProgressed;
            try
            {
                // COM callers cannot pass a topology comparer, so the managed manager receives
                // null.
                return this.manager.Download(applicationFile, target, autoStart, adapter, null, out appl);
            }
            finally
            {
                // Detached in finally, also when the download throws, so the adapter stops
                // gathering messages and no finished download stays attached to the manager's
                // event.
                this.manager.DownloadProgressed -= adapter.OnDownloadProgressed;
            }
        }

        public IEnumerable GetLoadedApplications()
        {
            return this.manager.GetLoadedApplications();
        }

        public IApplication GetLoadedApplication(string applicationFile)
        {
            return this.manager.GetLoadedApplication(applicationFile);
        }

        public bool StartApplication(IApplication appl)
        {
            return this.manager.StartApplication(appl);
        }

        public bool StopApplication(IApplication appl)
        {
            return this.manager.StopApplication(appl);
        }

        public bool UnloadApplication(IApplication appl)
        {
            return this.manager.UnloadApplication(appl);
        }

        /// <summary>
        /// Releases the managed download manager.
        /// </summary>
        public void Dispose()
        {
            this.manager.Dispose();
        }

        private void OnDownloadProgressed(object sender, DownloadManagement.DownloadProgressEventArgs e)
        {
            DownloadProgressedEventListener listener = this.DownloadProgressed;
            if (listener != null)
            {
                // Only status and progress are forwarded, so the application name and message of
                // the managed event do not reach this COM event; messages reach clients only
                // through SubmitMessages during a hardware question.
                listener(new DownloadProgressEventArgs(e.Status, e.Progress));
            }
        }

        private void OnApplicationStateChanged(object sender, ApplicationEventArgs e)
        {
            ApplicationStateChangedEventListener listener = this.ApplicationStateChanged;
            if (listener != null)
            {
                listener(new ApplicationStateEventArgs(e.Application, e.Action));
            }
        }

        /// <summary>
        /// Hands the questions of one download to the caller's <see cref="IDownloadSteerer"/> and
        /// holds the messages of the download's progress events for it.
        /// </summary>
        [ClassInterface(ClassInterfaceType.None)]
        [ComVisible(true)]
        private sealed class SteererAdapter : ISteerer, ICompatibilityMsgContainer
        {
            private readonly IDownloadSteerer steerer;
            private readonly List<string> messages = new List<string>();

            public SteererAdapter(IDownloadSteerer steerer)
            {
                this.steerer = steerer;
            }

            public bool ReloadApplication(IApplication application)
            {
                return this.steerer.ReloadApplication(application);
            }

            public DownloadProceeding HardwareIncompatible(IncompatibilityClasses incompatibility)
            {
                // The adapter hands itself over as the message container, so the client can call
                // SubmitMessages while deciding how to proceed.
                return this.steerer.HardwareIncompatible(incompatibility, this);
            }

            public bool UnloadConflictingApplications(IEnumerable<IApplication> applications)
            {
                return this.steerer.UnloadConflictingApplications(applications);
            }

            public IList SubmitMessages()
            {
                // Returns a copy, so messages added later in the download do not change a list the
                // client already holds, and the list is empty when no progress event carried a
                // message.
                return new List<string>(this.messages);
            }

            public void OnDownloadProgressed(object sender, DownloadManagement.DownloadProgressEventArgs e)
            {
                // Null and empty messages are skipped, so events with the messages "a", "" and "b"
                // leave two entries.
                if (!String.IsNullOrEmpty(e.Message))
                {
                    this.messages.Add(e.Message);
                }
            }
        }
    }
}
