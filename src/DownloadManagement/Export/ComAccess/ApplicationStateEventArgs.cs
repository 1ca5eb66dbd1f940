/*
 * Carries an application together with the action that changed it, as immutable data for COM
 * clients of the state-changed callback. With ClassInterfaceType.None no class interface is
 * generated, so COM callers reach these values only through IApplicationStateChangedEventArgs.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement.ComAccess
{
    [Guid("46C9A937-420B-49ae-B011-200821768217")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ApplicationStateEventArgs : IApplicationStateChangedEventArgs
    {
        private readonly IApplication application;
        private readonly ApplicationAction action;

        /// <summary>
        /// Takes the application first and the action second, the reverse order of
        /// ApplicationEventArgs; neither value is checked, so a null application is stored as is.
        /// </summary>
        public ApplicationStateEventArgs(IApplication appl, ApplicationAction action)
        {
            this.application = appl;
            this.action = action;
        }

        public IApplication Application
        {
            get
            {
                return this.application;
            }
        }

        public ApplicationAction Action
        {
            get
            {
                return this.action;
            }
        }
    }
}
