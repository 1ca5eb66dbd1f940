using System;

namespace torneTec.HostCoreServer.DownloadManagement
{
	/// <summary>
    /// Provides data for <see cref="IApplicationHandling.ApplicationStateChanged"/> event.
	/// </summary>
    public class ApplicationEventArgs : EventArgs
	{
        private ApplicationAction action;
        private IApplication application;

        /// <summary>
        /// Neither argument is checked: a null appl is stored and returned as given. Nothing in
        /// this class writes the fields after construction.
        /// </summary>
        public ApplicationEventArgs(ApplicationAction action, IApplication appl) 
        {
            this.action = action;
            this.application = appl;
        }

        /// <summary>
        /// Gets the kind of action that changed the <see cref="Application"/>. 
        /// </summary>
        public ApplicationAction Action
        {
            get
            {
                return this.action;
            }
        }

        /// <summary>
        /// Gets the loaded application.
        /// </summary>
        public IApplication Application
        {
            get
            {
                return this.application;
            }
        }
	}
}
