using System;
using System.IO;
using System.Text;

namespace torneTec.HostCoreServer.DownloadManagement.Tests
{
    /// <summary>
    /// A temporary folder of build descriptors and their part files.
    /// </summary>
    internal sealed class BuildFolder : IDisposable
    {
        /// <summary>
        /// Each instance gets its own unique folder. xUnit builds a new test class instance per
        /// test, so tests never see each other's descriptors or part files.
        /// </summary>
        private readonly string path = Directory.CreateTempSubdirectory("DownloadManagement.Tests").FullName;

        /// <summary>
        /// Writes a build descriptor with one part, whose file is written where <paramref name="withPart"/>,
        /// and the I/O channels given as "Name:Type".
        /// </summary>
        /// <returns>The path of the descriptor.</returns>
        public string Write(string file, string name, string generation, bool withPart, params string[] io)
        {
            // The part name comes from the descriptor file, not the application name. For example,
            // "engine2.xml" gives "engine2.rta", so two descriptors of the same application
            // "Engine" keep separate part files.
            string part = Path.GetFileNameWithoutExtension(file) + ".rta";
            // Without the part file, the descriptor still names it, so the download fails when the
            // part is read.
            if (withPart)
            {
                File.WriteAllText(Path.Combine(this.path, part), "simulated code of " + name);
            }

            StringBuilder xml = new StringBuilder();
            xml.AppendFormat("<BuildDescriptor Name=\"{0}\" BuildDate=\"2026-11-20T08:00:00\" HardwareGeneration=\"{1}\">", name, generation);
            xml.AppendFormat("<Part File=\"{0}\"/>", part);
            foreach (string channel in io)
            {
                // Every channel must hold a colon: "CAN2:CAN" gives Name CAN2 and Type CAN.
                // Without a colon, nameAndType[1] throws IndexOutOfRangeException.
                string[] nameAndType = channel.Split(':');
                xml.AppendFormat("<IO Name=\"{0}\" Type=\"{1}\"/>", nameAndType[0], nameAndType[1]);
            }

            xml.Append("</BuildDescriptor>");
            string descriptor = Path.Combine(this.path, file);
            File.WriteAllText(descriptor, xml.ToString());
            return descriptor;
        }

        public void Dispose()
        {
            // The delete is recursive, so the part files go with the descriptors.
            Directory.Delete(this.path, true);
        }
    }
}
