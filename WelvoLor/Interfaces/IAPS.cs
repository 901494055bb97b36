/*
 * Declares the per-adapter contract: read-only adapter, radio and connection state, settable
 * tuning values such as thresholds, scan interval and score configuration, and collections of
 * candidates, denylist and allowlist entries. Most collections appear twice, once as a typed list
 * and once as a JSON string, and the deny and allow lists can be set in either form. Commands come
 * partly as methods (ConnectAP, DeleteProfile, GetBssidsForNetwork) and partly as write-only
 * properties.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace WelvoLor
{
    public interface IAPS
    {
        bool Enabled { get; set; }
        string AdapterGuid { get;}
        bool AdapterEnabled { get; }
        bool RadioEnabled { get; }
        bool VPNInhibited { get; }
        bool AirplaneModeInhibited { get; }
        bool IsDBSPrimary { get; }

        string AdapterName { get; }
        string AdapterDescription { get; }
        string AdapterMac { get; }
        string AdapterHighestPHYClass { get; }

        ulong ScanCount { get; }

        bool PreferPrivateEnabled { get; set; }
        bool LatchToPrivateEnabled { get; set; }
        bool ForceAutoConnectEnabled { get; set; }

        PassiveModeState PassiveMode { get; set; }
        ulong ScanInterval { get; set; }
        ulong LQCThreshold { get; set; }
        ulong ScoreThreshold { get; set; }
        ScoreConfigParameterSet ScoreConfiguration { get; set; }

        /// <summary>
        /// Read-only counterpart to the settable ScoreConfiguration above, of the same
        /// ScoreConfigParameterSet type.
        /// </summary>
        ScoreConfigParameterSet DefaultScoreConfiguration { get; }

        string StatusMessage { get; }

        string CurrentNetwork { get; }
        string CurrentNetworkSsid { get; }
        string CurrentNetworkBssid { get; }

        ulong ConnectedLinkRateTX { get; }
        ulong ConnectedLinkRateRX { get; }
        string CurrentConnectStatus { get; }

        string CurrentNetworkSsid_Secondary { get; }
        string CurrentNetworkBssid_Secondary { get; }

        string SuggestedNetwork { get; }
        string SuggestedNetworkSSID { get; }
        string SuggestedNetworkBSSID { get; }
        string SuggestedNetworkBSSID2 { get; }
        string SuggestedNetworkReason { get; }

        /// <summary>
        /// Write-only, so it works as a command input and its value can't be read back through this
        /// interface.
        /// </summary>
        bool AcceptAPSuggestion { set; }


        // candidate list
        List<Candidate> CandidatesList { get; }
        string CandidatesListJson { get; }
        // profiled networks in range
        string ProfiledNetworksInRangeJson { get; }

        // candidate list with no profile association
        List<Candidate> NoProfileCandidatesList { get; }
        string NoProfileCandidatesListJson { get; }

        // denylist
        List<DenylistEntry> Denylist { get; set; }
        string DenylistJson { get; set; }

        // allowlist
        List<AllowlistEntry> Allowlist { get; set; }
        string AllowlistJson { get; set; }

        // candidates for a network ssid
        List<string> GetBssidsForNetwork(string ssid);

        bool ConnectAP(string ssid, string bssid, string profile_xml = "", bool save_profile = false);
        /// <summary>
        /// Same as the overload above plus a ref reason string, so the caller passes a string
        /// variable that the method may replace; only profile_xml and save_profile may be omitted.
        /// </summary>
        bool ConnectAP(ref string reason, string ssid, string bssid, string profile_xml = "", bool save_profile = false);
        /// <summary>
        /// Write-only like AcceptAPSuggestion, so cancelling is done by assigning a value rather
        /// than by calling a method.
        /// </summary>
        bool WFCP_Cancel { set; }
        bool DeleteProfile(string ssid);
    }
}
