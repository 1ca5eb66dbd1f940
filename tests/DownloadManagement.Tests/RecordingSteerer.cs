/*
 * Stands in for the caller's decisions in the download tests: each answer is fixed when it is
 * made, and every question is logged as a short string, such as "Unload Engine" or "Incompatible
 * MissingIO, IncompatibleIO", so a test can compare Questions with the exact sequence it expects.
 */
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.DownloadManagement.Tests
{
    /// <summary>
    /// A steerer that gives set answers and records what it was asked.
    /// </summary>
    internal sealed class RecordingSteerer : ISteerer
    {
        private readonly List<string> questions = new List<string>();
        private readonly DownloadProceeding proceeding;
        private readonly bool unload;
        private readonly bool reload;

        public RecordingSteerer(DownloadProceeding proceeding, bool unload, bool reload)
        {
            this.proceeding = proceeding;
            this.unload = unload;
            this.reload = reload;
        }

        public List<string> Questions
        {
            get { return this.questions; }
        }

        public bool ReloadApplication(IApplication application)
        {
            this.questions.Add("Reload " + application.Name);
            return this.reload;
        }

        public DownloadProceeding HardwareIncompatible(IncompatibilityClasses incompatibility)
        {
            // The incompatibility is logged by its ToString text, which the tests compare against,
            // for example "Incompatible MissingIO, IncompatibleIO".
            this.questions.Add("Incompatible " + incompatibility);
            return this.proceeding;
        }

        public bool UnloadConflictingApplications(IEnumerable<IApplication> applications)
        {
            List<string> names = new List<string>();
            foreach (IApplication application in applications)
            {
                names.Add(application.Name);
            }

            // Names are joined by a comma without a space, so two conflicts would log as "Unload
            // Engine,Brake".
            this.questions.Add("Unload " + String.Join(",", names));
            return this.unload;
        }
    }
}
