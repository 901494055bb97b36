/*
 * Declares the top-level contract: lifecycle and diagnostic calls, global settings as settable
 * ulong or bool properties, read-only counters and JSON reports, and string conversion helpers. It
 * also exposes the adapter-level IAPS array and the single ILB. Events come back through the
 * client assigned to NotificationClient.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace WelvoLor
{
    public interface IWelvoLor
    {
        void Bye(int arg);
        /// <summary>
        /// index and guid are optional parameters, so Diag1 can be called with mode alone.
        /// </summary>
        string Diag1(int mode, int index = 0, string guid = "");
        string Diag2(int ifindex, string mac = "");

        bool IsRunning { get; }

        ulong TorritixOptimizerMode { get; set; }
        ulong BootCounter { get; }
        ulong IgnoreVPN { get; set; }
        ulong IDET { get; set; }
        bool DBWMEnable { get; set; }
        bool RoamingEnable { get; set; }
        ulong ScoreDiffPercentage { get; set; }

        string ApplicationLog { get; }

        string UpdateArt { set; }
        string SystemGuid { get; }

        string DBSPrimaryAdapterGuid { get; }

        string ProfiledNetworksJson { get; }

        ulong NumberWifiAdapters { get; }

        bool VPNFound { get; }


        ulong APScoreMaxDefault { get; }
        ulong APScoreMaxDefault_AC { get; }
        ulong APScoreMaxDefault_Mid_AC { get; }
        ulong APScoreMaxDefault_Low_AC { get; }

        ulong ServiceEnable { get; set; }
        ulong DBWMProbeMonthBudgetMB { get; set; }
        bool RTAudioMode { get; set; }
        ulong RTAudioModeMbps { get; set; }
        ulong POSTMode { get; set; }
        ulong TelemetryConnectionsCSVFileSizeMB { get; set; }
        ulong EnablePilot { get; }
        ulong Survey1 { get; }
        ulong Survey2 { get; }
        ulong Survey3 { get; }
        ulong InstallTime { get; }
        ulong QuietPeriod { get; }

        // allow list
        List<string> NetAllowList { get; }
        string NetAllowListJson { get; }

        // deny list
        List<string> NetDenyList { get; }
        string NetDenyListJson { get; }

        string TelemtrySummaryStatsJson { get; }

        /// <summary>
        /// Its counterpart FromUnicodeString takes a string whose parameter is named
        /// unicode_escaped and returns the converted result.
        /// </summary>
        string ToUnicodeString(string str);
        string FromUnicodeString(string unicode_escaped);

        /// <summary>
        /// Write-only, so a client can be assigned but not read back; it then receives events
        /// through OnWelvoLorNotification.
        /// </summary>
        IWelvoLorNotifyClient NotificationClient { set; }

        IAPS[] APS { get; }
        ILB LB { get; }

    }
}
