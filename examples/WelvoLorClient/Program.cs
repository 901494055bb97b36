/*
 * A console client of the access-point selection service uses the first argument, or
 * "example-token", as its token. Program is both the entry point and the notification sink: once
 * it is set as NotificationClient, each notification is printed, and a "Connect" one sets the
 * event that Main waits on after ConnectAP. Main returns 1 if the service is not running.
 * Otherwise it lists adapter 0's candidates, stores a one-entry deny list, asks to connect to
 * HomeNet, prints the current network, then detaches and calls Bye(1).
 */
using System;
using System.Collections.Generic;
using System.Threading;
using WelvoLor;

namespace WelvoLorClient
{
    /// <summary>
    /// lists adapter 0's candidates, saves a deny list, connects to an access point and prints the notification that comes back
    /// </summary>
    class Program : IWelvoLorNotifyClient
    {
        /// <summary>
        /// The event is auto-reset and starts unset, so one "Connect" notification releases one
        /// wait.
        /// </summary>
        readonly AutoResetEvent _autoResetEventConnected = new AutoResetEvent(false);

        public void OnWelvoLorNotification(WelvoLorEvent welvoLorEvent)
        {
            Console.WriteLine("Notification: " + welvoLorEvent);
            if (welvoLorEvent.evtType == "Connect")
            {
                _autoResetEventConnected.Set();
            }
        }

        static int Main(string[] args)
        {
            string strToken = args.Length > 0 ? args[0] : "example-token";
            IWelvoLor welvoLor = WelvoLorFactory.CreateWelvoLor(strToken, strToken);
            if (!welvoLor.IsRunning)
            {
                Console.WriteLine("The access-point selection service is not running.");
                return 1;
            }

            var program = new Program();
            welvoLor.NotificationClient = program;

            IAPS aps = welvoLor.APS[0];
            Console.WriteLine("Adapter 0: {0} ({1})", aps.AdapterName, aps.AdapterDescription);
            foreach (Candidate candidate in aps.CandidatesList)
            {
                Console.WriteLine("Candidate: {0} {1} band {2} score {3}", candidate.ssid, candidate.bssid, candidate.band, candidate.score);
            }
            foreach (Candidate candidate in aps.NoProfileCandidatesList)
            {
                Console.WriteLine("Candidate without a profile: {0} {1} score {2}", candidate.ssid, candidate.bssid, candidate.score);
            }

            aps.Denylist = new List<DenylistEntry> { new DenylistEntry("CoffeeShop", "aa-bb-cc-dd-ee-03") };
            Console.WriteLine("Deny list: " + aps.DenylistJson);

            string strReason = "";
            bool bConnected = aps.ConnectAP(ref strReason, "HomeNet", "aa-bb-cc-dd-ee-01");
            Console.WriteLine("Connect to HomeNet: {0} ({1})", bConnected, strReason);
            // The result of the wait is not checked: after 5000 ms with no "Connect" notification,
            // the program goes on and prints whichever network is current.
            program._autoResetEventConnected.WaitOne(5000);
            Console.WriteLine("Current network: {0} {1}", aps.CurrentNetworkSsid, aps.CurrentNetworkBssid);

            welvoLor.NotificationClient = null;
            welvoLor.Bye(1);
            return 0;
        }
    }
}
