// Stand-in for the process helpers (Dial.Processing) of the catalogue maker's outside library "Dial".
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Dial
{
    public static class Processing
    {
        /// <summary>
        /// True if another process runs this program. Under Mono every program's process is the runtime (mono), so a
        /// process counts when it runs the same executable and the program's file is one of its command-line arguments
        /// (on Windows the executable is the program itself).
        /// </summary>
        public static bool IsProcessRunning()
        {
            Process self = Process.GetCurrentProcess();
            string program = Path.GetFileName(Assembly.GetEntryAssembly().Location);
            return Process.GetProcesses().Any(p => p.Id != self.Id && Runs(p, self.MainModule.FileName, program));
        }

        private static bool Runs(Process process, string executable, string program)
        {
            try
            {
                // Linux keeps each process's arguments, NUL-separated, in /proc.
                string cmdline = "/proc/" + process.Id + "/cmdline";
                string[] arguments = File.Exists(cmdline) ? File.ReadAllText(cmdline).Split('\0') : new[] { process.MainModule.FileName };
                return arguments.Any(a => string.Equals(Path.GetFileName(a), program, StringComparison.OrdinalIgnoreCase))
                    && process.MainModule.FileName == executable;
            }
            catch (Exception)
            {
                // The process has ended meanwhile, or belongs to someone this one may not inspect.
                return false;
            }
        }

        public static void StartProcess(string fileName, ProcessWindowStyle windowStyle, string arguments, bool waitForExit)
        {
            Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { WindowStyle = windowStyle });
            if (waitForExit)
            {
                process.WaitForExit();
            }
        }
    }
}
