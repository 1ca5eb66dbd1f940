using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.DownloadManagement
{
    ///<summary>
    /// Describes the various workflow stages of a <see cref="IApplication">IApplication</see> object. <br/>
    /// Use this @Enum for evaluation of the application state provided through <see cref="IApplication.State">IApplication.State</see>) property.
    ///</summary>
	[Serializable]
    [ComVisible(true)]
    [Guid("400FCF35-92A5-49d6-8640-5A1EF4513789")]
    public enum SimulationState
    {
		/// <summary>
		/// State of application is not defined.
		/// </summary>
        Undefined = 0,
		/// <summary>
		/// Application is ready to start.
		/// </summary>
        Ready,
		/// <summary>
		/// Application is running.
		/// </summary>
        Running,
		/// <summary>
		/// Application has been stopped.
		/// </summary>
        Stopped,
		/// <summary>
		/// Application has been terminated.
		/// </summary>
        Terminated,
	}
}
