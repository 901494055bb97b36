/*
 * Checks how KillerHelp builds and opens help paths, and how StoreUpdate behaves when it finds no
 * update. The help test changes the current thread's UI culture and restores it in finally,
 * because other tests may run on the same thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using KillerService;
using Xunit;

namespace ZenviRio.Tests
{
    public class HelpAndStoreTests
    {
        [Fact]
        public void TheHelpPathIsThePagesAnchorInTheLocalHelpFileOfTheUILanguage()
        {
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
            try
            {
                string strDirectory = Path.GetDirectoryName(typeof(KillerHelp).Assembly.Location);
                // Under the invariant culture the file suffix is iv, and under de-DE it is de.
                // Passing a null service is accepted.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                Assert.Equal("file:///" + strDirectory + "/help/KillerHelp_iv.html#Settings", KillerHelp.GetHelpFilePath(KillerNetworkServiceFactory.CreateService(), "Settings"));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Assert.EndsWith("/help/KillerHelp_de.html#Wifi", KillerHelp.GetHelpFilePath(null, "Wifi"));

                // the help shipped with the program has the pages' anchors; a help that cannot be opened is no error
                Assert.Contains("id=\"Settings\"", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "help", "KillerHelp_iv.html")));
                // Showing a help file that does not exist returns without throwing.
                KillerHelp.ShowHelp(null, "file:///nowhere/KillerHelp_iv.html#Settings");
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }
        }

        [Fact]
        public void TheStoreHasNoUpdate()
        {
            StoreUpdate.AttemptToDownloadUpdatesAsync(null).Wait();
            Assert.Equal(0, StoreUpdate.UpdateCount);
            Assert.False(StoreUpdate.DownloadInProgress);
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // With no download in progress, the wait returns in under a second.
            StoreUpdate.WaitForDownloadToComplete(300);
            Assert.True(stopwatch.ElapsedMilliseconds < 1000);
        }
    }
}
