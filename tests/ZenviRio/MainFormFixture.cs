using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraTab;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace ZenviRio.Tests
{
    /// <summary>
    /// the main window as Program creates it, on a thread of its own with its message loop, connected to the stand-in service
    /// </summary>
    public sealed class MainFormFixture : IDisposable
    {
        readonly StandInService _standInService = new StandInService();
        readonly Thread _thread;
        public MainForm MainForm { get; private set; }

        /// <summary>
        /// builds the add-in file, starts the window's thread and blocks until the window has been
        /// shown once.
        /// </summary>
        public MainFormFixture()
        {
            // the example add-in's factory under the name of the Statistics add-in, beside the program
            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ZenviRio_Statistics"), AssemblyBuilderAccess.Save, AppDomain.CurrentDomain.BaseDirectory);
            assemblyBuilder.DefineDynamicModule("ZenviRio_Statistics", "ZenviRio_Statistics.dll").DefineType("ZenviRio_Statistics.KillerAddInFactory", TypeAttributes.Public, typeof(ZenviRio_TestAddIn.KillerAddInFactory)).CreateType();
            // a new file: an application domain of ProgramStartTests may have the old one loaded
            System.IO.File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenviRio_Statistics.dll"));
            // saved only after the delete, so the file on disk is always the one built here.
            assemblyBuilder.Save("ZenviRio_Statistics.dll");

            var manualResetEventShown = new ManualResetEvent(false);
            // the form is created on the thread that runs its message loop, so every access from a
            // test has to go through Invoke.
            _thread = new Thread(() =>
            {
                MainForm = new MainForm(false);
                MainForm.Shown += (sender, e) => manualResetEventShown.Set();
                Application.Run(MainForm);
            });
            // Windows Forms needs a single-threaded apartment, and it can only be set before
            // Start.
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            // a window not shown within 60 s fails the fixture instead of letting every test hang.
            Assert.True(manualResetEventShown.WaitOne(60000));
        }

        public void Dispose()
        {
            // Step99 may already have quit and disposed the window; clicking quit again would
            // throw.
            if (!MainForm.IsDisposed)
            {
                Invoke(() => Field<ToolStripMenuItem>("quitToolStripMenuItem").PerformClick());
            }
            // bounded, so a message loop that does not end cannot hang the run.
            _thread.Join(10000);
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(Field<object>("_pITaskbarList3"));

            // the process of the program ends with its window; here the service's events must not reach the window after it
            KillerService.IKillerNetworkService killerNetworkService = AddInNavPages.GetIKillerNetworkService();
            // a delegate built on the same instance and method compares equal to the one the form
            // subscribed, so -= removes that handler.
            killerNetworkService.ServiceConnectionChangedState -= (EventHandler<KillerService.ServiceConnectionStateEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<KillerService.ServiceConnectionStateEventArgs>), MainForm, "Service_ServiceConnectionChangedState");
            killerNetworkService.NetworkManager.NetworkInterfaceConnected -= (EventHandler<KillerService.NetworkInterfaceConnectedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<KillerService.NetworkInterfaceConnectedEventArgs>), MainForm, "NetworkManager_NetworkInterfaceConnected");
            // disposed last, once nothing of the window can still be called by the service.
            _standInService.Dispose();
        }

        public T Invoke<T>(Func<T> func)
        {
            // Control.Invoke blocks until the call has run on the form's thread and returns
            // object, hence the cast.
            return (T)MainForm.Invoke(func);
        }

        public void Invoke(Action action)
        {
            MainForm.Invoke(action);
        }

        public T Field<T>(string strName)
        {
            return Field<T>(MainForm, strName);
        }

        public static T Field<T>(MainForm mainForm, string strName)
        {
            // a private instance field by name; a misspelt name makes GetField return null and
            // GetValue throw a NullReferenceException.
            return (T)typeof(MainForm).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainForm);
        }

        /// <summary>
        /// the page shown: the index of the selected tab page
        /// </summary>
        public int SelectedPage
        {
            // IndexOf gives -1 when no tab page is selected.
            get { return Invoke(() => { var xtraTabControl = Field<XtraTabControl>("xtraTabControl1"); return xtraTabControl.TabPages.IndexOf(xtraTabControl.SelectedTabPage); }); }
        }

        public void Click(string strTileBarItem)
        {
            Invoke(() => Field<TileBarItem>(strTileBarItem).OnItemClick());
        }

        /// <summary>
        /// the built-in page on a tab page, found among its controls
        /// </summary>
        public T Page<T>() where T : Control
        {
            // Single throws unless exactly one tab page holds a control of type T.
            return Invoke(() => Field<XtraTabControl>("xtraTabControl1").TabPages.SelectMany(x => x.Controls.OfType<T>()).Single());
        }
    }

    /// <summary>
    /// one window for the whole collection: created once and disposed after the last test in it.
    /// </summary>
    [CollectionDefinition("MainForm")]
    public class MainFormCollection : ICollectionFixture<MainFormFixture>
    {
    }

    /// <summary>
    /// runs a class's tests in the order of their names, since they follow one window from its start to its end
    /// </summary>
    public class ByNameOrderer : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            // plain string order: "Step10" follows "Step09" only because of the leading zero, and
            // "Step99" stays last.
            return testCases.OrderBy(x => x.TestMethod.Method.Name);
        }
    }
}
