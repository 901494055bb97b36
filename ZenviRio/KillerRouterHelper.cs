/*
 * Finds a connected network whose address answers the router's JSON-RPC configuration read, then
 * registers with that router the MAC address of each local adapter routed through it.
 * BackgroundCheckForKillerRouterUpdateIt runs this work on a new thread and uses a static flag to
 * avoid starting another while one is marked running. On that thread, AnyKillerRouters probes the
 * connected entries from the service's network list and returns the first helper that succeeds.
 * CheckForKillerRouterAndUpdateIt then matches local adapters by their first gateway address,
 * formats each MAC with colons and sends it through AddMACAddressToRouter. Errors inside the probe
 * and update loops are caught and dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace ZenviRio
{
    /// <summary>
    /// A Helper to Update Killer Router 
    /// </summary>
    class KillerRouterHelper
    {
        /// <summary>
        /// Set before the worker thread starts and cleared by that thread once the check returns.
        /// While it is true, further calls return without doing anything.
        /// </summary>
        private static bool _bThreadCheckForRouterRunning = false;


        /// <summary>
        /// Background Check for Killer Router adn Update it
        /// </summary>
        /// <param name="IKillerNetworkService"></param>
        public static void BackgroundCheckForKillerRouterUpdateIt(KillerService.IKillerNetworkService IKillerNetworkService)
        {
            if (!_bThreadCheckForRouterRunning)
            {
                _bThreadCheckForRouterRunning = true;
                new Thread(() =>
                {
                    CheckForKillerRouterAndUpdateIt(IKillerNetworkService);
                    _bThreadCheckForRouterRunning = false; 

                }).Start();
            }
        }


        // Return out Optional JSON Helper

        /// <summary>
        /// Check We are a currently connected to an online Killer Router
        /// </summary>
        /// <param name="IKillerNetworkService"></param>
        /// <param name="killerRouterJsonHelper"></param>
        /// <param name="strIPAddress"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        private static bool AnyKillerRouters(KillerService.IKillerNetworkService IKillerNetworkService, out KillerRouterJsonHelper killerRouterJsonHelper, out string strIPAddress, out string strName)
        {
            bool bKiller = false;
            killerRouterJsonHelper = null;
            strIPAddress = "";
            strName = "";

            if (IKillerNetworkService != null)
            {
                List<KillerService.INetworkInfo> ListKillerNetworkConnections = IKillerNetworkService.NetworkManager.GetNetworkInfoList();

                if (ListKillerNetworkConnections != null)
                {
                    foreach (KillerService.INetworkInfo currentNetworkInfo in ListKillerNetworkConnections)
                    {
                        try
                        {
                            // Connected entries are probed in list order. An exception from the
                            // probe, such as a null IPV4Address or a reply of an unexpected JSON
                            // shape, is caught, and the loop moves on to the next entry.
                            if ((currentNetworkInfo != null) && (currentNetworkInfo.Connected))
                            {
                                // Check if it's a Killer Router!
                                killerRouterJsonHelper = new KillerRouterJsonHelper(currentNetworkInfo.IPV4Address);
                                // On false, killerRouterJsonHelper is left holding the last helper
                                // tried. Callers must therefore check the return value rather than
                                // the helper.
                                bKiller = killerRouterJsonHelper.IsKillerCapable();

                                if (bKiller)
                                {
                                    strIPAddress = currentNetworkInfo.IPV4Address;
                                    strName = currentNetworkInfo.DisplayName;
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return bKiller;
        }


        /// <summary>
        /// Check the MAC Address is correctly formatted
        /// </summary>
        /// <param name="strMACAddress"></param>
        /// <returns></returns>        
        private static string EnsureMACAddressFormattedCorrectly(string strMACAddress)
        {
            // Ensure Mac Description Remains Correct
            if ((strMACAddress != null) && (!strMACAddress.Contains(":")))
            {
                string strActualMACAddress = "";
                // Example: "001122AABBCC" becomes "00:11:22:AA:BB:CC". Only whole pairs are taken,
                // so an odd trailing character is dropped ("ABCDE" gives "AB:CD"), and "" stays
                // "". Input that already contains a colon is returned unchanged.
                for (int i = 0; (i + 2) <= strMACAddress.Length; i += 2)
                {
                    if (strActualMACAddress.Length != 0)
                        strActualMACAddress += ":";

                    strActualMACAddress += strMACAddress.Substring(i, 2);
                }
                strMACAddress = strActualMACAddress;
            }
            return strMACAddress;
        }



        /// <summary>
        /// Check We are a currently connected to an online Killer Router and Update it with our MAC Address
        /// </summary>
        /// <param name="IKillerNetworkService"></param>
        private static void CheckForKillerRouterAndUpdateIt(KillerService.IKillerNetworkService IKillerNetworkService)
        {

            string strIPAddressRouter;
            bool bKiller = false;
            string strName;
            KillerRouterJsonHelper killerRouterJsonHelper = null;

            bKiller = AnyKillerRouters(IKillerNetworkService, out killerRouterJsonHelper, out strIPAddressRouter, out strName);

            if (bKiller)
            {
                try
                {
                    // Add This MAC Address of Any Connected Connection to the router
                    IEnumerable<string> EnumerableMACAddress = from nic in NetworkInterface.GetAllNetworkInterfaces()
                                                               where nic.OperationalStatus == OperationalStatus.Up &&
                                                                     nic.GetIPProperties() != null &&
                                                                     nic.GetIPProperties().GatewayAddresses.Count >= 1 &&
                                                                     nic.GetIPProperties().GatewayAddresses[0].Address.ToString() == strIPAddressRouter
                                                               select nic.GetPhysicalAddress().ToString();
                    if (EnumerableMACAddress != null)
                    {
                        // Each matching adapter is sent in a separate request. The result of each
                        // AddMACAddressToRouter call is ignored, and an exception from any of them
                        // ends the loop through the catch below.
                        foreach (string strMacAddress in EnumerableMACAddress)
                        {
                            string strMacAddressWithColons = EnsureMACAddressFormattedCorrectly(strMacAddress);

                            if (killerRouterJsonHelper != null)
                            {
                                // Add it
                                killerRouterJsonHelper.AddMACAddressToRouter(strMacAddressWithColons);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }           
        }
    }
}
