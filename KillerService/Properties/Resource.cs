/*
 * Fixed display labels: one for a network with no known name and one for each kind of network link
 * the program names. Being const, their values are compiled into each place that uses them.
 */
namespace KillerService.Properties
{
    /// <summary>
    /// the display strings of KillerService
    /// </summary>
    static class Resource
    {
        internal const string strUnknownNetwork = "Unknown Network";
        internal const string strKillerNetworkTypeMultiGig = "Multi-Gig";
        internal const string strKillerNetworkTypeWired = "Wired";
        internal const string strKillerNetworkTypeWireless = "Wireless";
        internal const string strKillerNetworkType11AD = "802.11ad";
        internal const string strKillerNetworkType11AC = "802.11ac";
        internal const string strKillerNetworkTypeLTE = "LTE";
    }
}
