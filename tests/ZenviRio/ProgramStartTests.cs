using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using Xunit;

namespace ZenviRio.Tests
{
    /// <summary>
    /// the main window as Program creates it, in an application domain of its own, so that it starts as the program's process does
    /// </summary>
    public sealed class MainFormDomain : MarshalByRefObject
    {
        /// <summary>
        /// manual reset, so a Shown that fires before WaitForShown is called still counts
        /// </summary>
        readonly ManualResetEvent _manualResetEventShown = new ManualResetEvent(false);
        Thread _thread;
        MainForm _mainForm;

        public void Start(bool bStartMinimized)
        {
            // background, so a window that never closes cannot keep the test process running
            _thread = new Thread(() =>
            {
                _mainForm = new MainForm(bStartMinimized);
                _mainForm.Shown += (sender, e) => _manualResetEventShown.Set();
                Application.Run(_mainForm);
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment, and it can only be set before the
            // thread starts
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
        }

        /// <summary>
        /// closes the message box that the program shows, and tells whether the program's message loop ends then
        /// </summary>
        public bool CloseMessageBoxAndWaitForTheEnd()
        {
            Form formMessageBox = null;
            // any open form other than MainForm is taken as the message box; if none appears, the
            // end is not awaited
            if (!StandInService.WaitFor(() => null != (formMessageBox = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !(x is MainForm)))))
            {
                return false;
            }
            // the form belongs to the program's thread, so it is closed there
            formMessageBox.Invoke(new Action(formMessageBox.Close));
            return WaitForTheEnd();
        }

        public bool WaitForShown()
        {
            return _manualResetEventShown.WaitOne(60000);
        }

        /// <summary>
        /// whether the window is visible, in its normal state, and its SmartAP tile, which no add-in fills, hidden
        /// </summary>
        public bool Shows
        {
            // read on the window's own thread, as are the other members that touch its controls
            get { return (bool)_mainForm.Invoke(new Func<bool>(() => _mainForm.Visible && _mainForm.WindowState == FormWindowState.Normal && !MainFormFixture.Field<TileBarItem>(_mainForm, "tileBarItem_SmartAP").Visible)); }
        }

        public bool HasTrayIcon
        {
            get { return (bool)_mainForm.Invoke(new Func<bool>(() => MainFormFixture.Field<NotifyIcon>(_mainForm, "notifyIcon1").Visible && null != MainFormFixture.Field<NotifyIcon>(_mainForm, "notifyIcon1").Icon)); }
        }

        public void ClickMenuItem(string strName)
        {
            _mainForm.Invoke(new Action(() => MainFormFixture.Field<ToolStripMenuItem>(_mainForm, strName).PerformClick()));
        }

        public bool WaitForTheEnd()
        {
            // true only if Application.Run returns and the thread ends within 10 seconds
            return _thread.Join(10000);
        }
    }

    public class ProgramStartTests
    {
        static MainFormDomain Start(bool bStartMinimized)
        {
            // a fresh domain with the current setup, so statics and Application state don't carry
            // over between tests
            AppDomain appDomain = AppDomain.CreateDomain("ZenviRio", null, AppDomain.CurrentDomain.SetupInformation);
            // MainFormDomain is a MarshalByRefObject, so this is a proxy whose calls run inside
            // the new domain
            var mainFormDomain = (MainFormDomain)appDomain.CreateInstanceAndUnwrap(typeof(MainFormDomain).Assembly.FullName, typeof(MainFormDomain).FullName);
            mainFormDomain.Start(bStartMinimized);
            return mainFormDomain;
        }

        [Theory]
        [InlineData(7)] // an older service: Load shows the message and closes the window
        [InlineData(9)] // a newer service and no update: another thread shows the message and closes the window
        public void AVersionMismatchMessageEndsTheProgram(int iVersionMajor)
        {
            using (new StandInService())
            {
                StandInService.Set("VersionMajor", iVersionMajor);
                Assert.True(Start(false).CloseMessageBoxAndWaitForTheEnd());
            }
        }

        [Fact]
        public void StartedMinimizedTheWindowIsHiddenUntilTheTrayShowsIt()
        {
            using (new StandInService())
            {
                MainFormDomain mainFormDomain = Start(true);
                Assert.True(mainFormDomain.WaitForShown());
                Assert.False(mainFormDomain.Shows);
                Assert.True(mainFormDomain.HasTrayIcon);
                mainFormDomain.ClickMenuItem("overviewToolStripMenuItem");
                // polled, as the window may show only after the click returns
                Assert.True(StandInService.WaitFor(() => mainFormDomain.Shows));
                mainFormDomain.ClickMenuItem("quitToolStripMenuItem");
                Assert.True(mainFormDomain.WaitForTheEnd());
            }
        }
    }
}
