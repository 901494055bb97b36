using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace ZenviRio.Tests
{
    /// <summary>
    /// sets the stand-in Killer Network Service's settings for one test, and puts them back when disposed
    /// </summary>
    sealed class StandInService : IDisposable
    {
        /// <summary>
        /// under HKEY_LOCAL_MACHINE, so the tests need rights to write there
        /// </summary>
        const string strRegistryKey = @"SYSTEM\CurrentControlSet\Services\Killer Network Service";

        public static void Set(string strName, object oValue)
        {
            // CreateSubKey opens the key and creates it when missing
            using (RegistryKey registryKey = Registry.LocalMachine.CreateSubKey(strRegistryKey))
            {
                registryKey.SetValue(strName, oValue);
            }
        }

        public void Dispose()
        {
            using (RegistryKey registryKey = Registry.LocalMachine.CreateSubKey(strRegistryKey))
            {
                // only these names are removed, so a value set under any other name stays; a
                // missing value raises no error
                foreach (string strName in new[] { "Running", "VersionMajor", "VersionMinor", "MultiInterfaceRoutingManagerType", "AccessPointsFile" })
                {
                    registryKey.DeleteValue(strName, false);
                }
            }
        }

        /// <summary>
        /// waits up to 10 s for a condition
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                // gives up after 10000 ms, polling every 100 ms, without a last check of the
                // condition
                if (stopwatch.ElapsedMilliseconds > 10000)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>
        /// runs a command such as ip(8) and tells whether it succeeded
        /// </summary>
        public static bool Run(string strFileName, string strArguments)
        {
            // only the exit code decides, 0 being success
            using (Process process = Process.Start(new ProcessStartInfo(strFileName, strArguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                process.WaitForExit();
                return 0 == process.ExitCode;
            }
        }
    }
}
