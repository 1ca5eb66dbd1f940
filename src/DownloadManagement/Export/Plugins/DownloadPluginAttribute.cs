using System;

namespace torneTec.HostCoreServer.DownloadManagement.Plugins
{
    /// <summary>
    /// AllowMultiple lets one plugin class declare several hardware generations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
    public sealed class DownloadPluginAttribute : Attribute
    {
        private readonly string hardwareGeneration;

        /// <summary>
        /// This constructor takes the hardware generation defintition.
        /// </summary>
        /// <param name="hardwareGeneration"></param>
        public DownloadPluginAttribute(string hardwareGeneration)
        {
            this.hardwareGeneration = hardwareGeneration;
        }

        /// <summary>
        /// Returns the hardware generation (Family), e.g. scalexio, autobox.
        /// </summary>
        public string HardwareGeneration
        {
            get { return this.hardwareGeneration; }
        }

        /// <summary>
        /// Compares the generation strings with ordinal, case-sensitive equality. A null generation
        /// matches only another null one.
        /// </summary>
        public override bool Match(object obj)
        {
            DownloadPluginAttribute attr = obj as DownloadPluginAttribute;

            return attr != null && attr.HardwareGeneration == this.hardwareGeneration;
        }
    }
}
