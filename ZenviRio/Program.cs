using System;
using System.Linq;
using System.Windows.Forms;

namespace ZenviRio
{
    static class Program
    {
        /// <summary>
        /// runs the main window; with /minimized it starts in the tray
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // The switch must match "/minimized" exactly, including case, but may sit anywhere
            // among the arguments.
            Application.Run(new MainForm(args.Contains("/minimized")));
        }
    }
}
