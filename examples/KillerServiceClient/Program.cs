/*
 * Example console client of the network service. It connects, stops with exit code 1 if the
 * service is not connected, and prints the version, networks and interfaces. Next it limits the
 * first connected network, changes the priority and category of the first application rule, and
 * writes a configuration attribute, printing each after reading it back. Finally it shuts the
 * service down and returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KillerService;

namespace KillerServiceClient
{
    /// <summary>
    /// connects to the killer network service, limits the first connected network, changes an application's priority
    /// and a configuration attribute, and prints what the service gives back
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            IKillerNetworkService killerNetworkService = KillerNetworkServiceFactory.CreateService();
            killerNetworkService.Initialize();
            if (!killerNetworkService.ServiceConnected())
            {
                Console.WriteLine("The Killer Network Service is not running.");
                return 1;
            }

            int iVersionMajor, iVersionMinor;
            killerNetworkService.GetVersion(out iVersionMajor, out iVersionMinor);
            Console.WriteLine("Connected to the Killer Network Service, API version {0}.{1}", iVersionMajor, iVersionMinor);

            foreach (INetworkInfo networkInfo in killerNetworkService.NetworkManager.GetNetworkInfoList())
            {
                Console.WriteLine("Network: " + networkInfo.Dump());
            }
            foreach (INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed in killerNetworkService.NetworkManager.GetNetworkInterfaceInfoDetailedList())
            {
                Console.WriteLine("Interface: " + networkInterfaceInfoDetailed.Dump());
            }

            INetworkInfo networkInfoConnected = killerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInfoList().FirstOrDefault();
            if (null != networkInfoConnected)
            {
                // The limits are only set on the info object here; they reach the service through
                // SetNetworkInfoLimits.
                networkInfoConnected.BandwidthUp = 20000000;
                networkInfoConnected.BandwidthDown = 100000000;
                killerNetworkService.NetworkManager.SetNetworkInfoLimits(networkInfoConnected);
                killerNetworkService.NetworkManager.RefreshCachedData();
                // Re-reads the list after RefreshCachedData and finds the network by ID. Single
                // throws if that ID is absent or repeated.
                networkInfoConnected = killerNetworkService.NetworkManager.GetNetworkInfoList().Single(x => x.ID == networkInfoConnected.ID);
                Console.WriteLine("Limits of {0}: up {1}, down {2}", networkInfoConnected.DisplayName, networkInfoConnected.BandwidthUp, networkInfoConnected.BandwidthDown);
            }

            List<IProcessDomainInfo> listProcessDomainInfo;
            // The list comes back through the out parameter; the same call is repeated after the
            // update to read the rule again.
            killerNetworkService.RulesManager.GetProcessDomainlist(true, out listProcessDomainInfo);
            IProcessDomainInfo processDomainInfo = listProcessDomainInfo.FirstOrDefault();
            if (null != processDomainInfo)
            {
                // Priority and category are changed on the first rule returned, and the change is
                // sent through UpdateRule.
                processDomainInfo.Priority = 1;
                processDomainInfo.Category = "Example";
                killerNetworkService.RulesManager.UpdateRule(processDomainInfo);
                killerNetworkService.RulesManager.GetProcessDomainlist(true, out listProcessDomainInfo);
                // First throws if no rule with that name comes back. The rule is printed through
                // its string conversion.
                Console.WriteLine("Application rule: " + listProcessDomainInfo.First(x => x.Name == processDomainInfo.Name));
            }

            int iValue;
            // Writes 42 and reads it back through the out parameter to show the round trip.
            killerNetworkService.ConfigurationManager.SetConfigurationAttribute("ExampleAttribute", 42);
            killerNetworkService.ConfigurationManager.GetConfigurationAttribute("ExampleAttribute", out iValue);
            Console.WriteLine("Configuration attribute ExampleAttribute: " + iValue);

            killerNetworkService.Shutdown();
            return 0;
        }
    }
}
