/*
 * Starts WelvoLorService.exe under mono with a fixed token and a temporary copy of scan.json, and
 * the WelvoLor collection shares this one process among its tests. The constructor writes the copy
 * before starting the process, because the process is given the copy's path. SetScanFile rewrites
 * the copy while the service runs, and Stop and Start let a test take the service down and bring
 * it back. Dispose kills the process before it deletes the file the process reads.
 */
using System;
using System.Diagnostics;
using System.IO;
using WelvoLor;
using Xunit;

namespace ZenviRio.Tests
{
    /// <summary>
    /// runs the stand-in access-point selection service, with the adapters of scan.json, for the WelvoLor tests
    /// </summary>
    public sealed class WelvoLorServiceFixture : IDisposable
    {
        public const string strToken = "test-token";
        readonly string _strScanFile = Path.GetTempFileName();
        Process _process;

        public WelvoLorServiceFixture()
        {
            SetScanFile(x => x);
            Start();
        }

        /// <summary>
        /// what the service sees: scan.json, changed
        /// </summary>
        public void SetScanFile(Func<string, string> change)
        {
            File.WriteAllText(_strScanFile, change(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelvoLor", "scan.json"))));
            // Sets the write time one second past the clock, so the rewritten file always carries
            // a time later than the moment of the write.
            File.SetLastWriteTimeUtc(_strScanFile, DateTime.UtcNow.AddSeconds(1));
        }

        public void Start()
        {
            string strDirectory = AppDomain.CurrentDomain.BaseDirectory;
            _process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(strDirectory, "WelvoLorService.exe"), strToken, _strScanFile)) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the service prints its first line, which must contain "running", so no
            // test talks to the service before it is up.
            Assert.Contains("running", _process.StandardOutput.ReadLine());
        }

        public void Stop()
        {
            _process.Kill();
            _process.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
            File.Delete(_strScanFile);
        }

        /// <summary>
        /// a client as a program creates it
        /// </summary>
        public static IWelvoLor CreateWelvoLor()
        {
            // The same token is given for both arguments, and it is the token the service got on
            // its command line.
            return WelvoLorFactory.CreateWelvoLor(strToken, strToken);
        }
    }

    [CollectionDefinition("WelvoLor")]
    public class WelvoLorCollection : ICollectionFixture<WelvoLorServiceFixture>
    {
    }
}
