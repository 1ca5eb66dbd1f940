/*
 * Answers the download manager's questions at the console. Each question is printed, and one line
 * is read, trimmed, lowered and compared with the offered choices. An answer that matches no
 * choice exactly, including closed input, falls back to the refusing choice.
 */
using System;
using System.Collections.Generic;
using torneTec.HostCoreServer.DownloadManagement;

namespace torneTec.Examples.Download
{
    /// <summary>
    /// Prints each question of the download manager and reads the answer as one line of standard input.
    /// </summary>
    internal sealed class ConsoleSteerer : ISteerer
    {
        public bool ReloadApplication(IApplication application)
        {
            // Only a literal "yes" after trimming and lowering reloads, so " YES " reloads, while
            // "y", an empty line or closed input mean no.
            return Ask(String.Format("Reload {0} from {1}? (yes/no)", application.Name, application.PreDownloadFilePath)) == "yes";
        }

        public DownloadProceeding HardwareIncompatible(IncompatibilityClasses incompatibility)
        {
            string answer = Ask(String.Format("The hardware is incompatible: {0}. Proceed? (abort/fix/ignore)", incompatibility));
            if (answer == "fix")
            {
                return DownloadProceeding.FixIssues;
            }

            // "fix" is checked first, and anything other than "ignore" aborts the download, so
            // "skip" or an empty line give Abort.
            return answer == "ignore" ? DownloadProceeding.IgnoreIssues : DownloadProceeding.Abort;
        }

        public bool UnloadConflictingApplications(IEnumerable<IApplication> applications)
        {
            List<string> names = new List<string>();
            foreach (IApplication application in applications)
            {
                names.Add(String.Format("{0} ({1})", application.Name, application.State));
            }

            return Ask(String.Format("Conflicting applications: {0}. Unload them? (yes/no)", String.Join(", ", names))) == "yes";
        }

        private static string Ask(string question)
        {
            Console.WriteLine(question);
            string answer = Console.ReadLine();
            // ReadLine returns null once standard input is closed, and mapping that to an empty
            // string makes each caller see a refusal instead of a null.
            return answer == null ? String.Empty : answer.Trim().ToLowerInvariant();
        }
    }
}
