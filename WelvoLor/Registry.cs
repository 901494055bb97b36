/*
 * Each getter reads one value from HKLM\SOFTWARE\WelvoLor, or from Adapters\{guid} under it when
 * an adapter guid is given, and every read goes through GetValue, which opens the key, reads, and
 * disposes it again, so nothing is cached between calls. A missing key, a missing value and a
 * swallowed exception all come back as null. The typed helpers turn that null into 0, false, "" or
 * an empty list, while GetRef leaves the caller's variable untouched and returns false.
 * JSON-valued entries are parsed with PIPE_HELPER.FromJson into candidates or [ssid, bssid] rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace WelvoLor
{
    /// <summary>
    /// reads the values the access-point selection service keeps in the registry: the service's own under
    /// HKLM\SOFTWARE\WelvoLor, each adapter's under its subkey Adapters\{adapter guid}
    /// </summary>
    static class REGISTRY
    {
        /// <summary>
        /// internal, and IsServiceInstalled treats the mere presence of this key as the service
        /// being installed.
        /// </summary>
        internal const string strRegistryKey = @"SOFTWARE\WelvoLor";

        /// <summary>
        /// a null strGuid selects the service's own key, any other value the adapter subkey;
        /// OpenSubKey with one argument opens read-only and returns null when the key is absent,
        /// and RegistryKey.GetValue returns null when the name is absent.
        /// </summary>
        static object GetValue(string strGuid, string strName)
        {
            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(null == strGuid ? strRegistryKey : strRegistryKey + @"\Adapters\" + strGuid))
                {
                    return null == registryKey ? null : registryKey.GetValue(strName);
                }
            }
            catch (Exception e)
            {
                // the log tag names only the value, not the adapter; callers then see the same
                // null as for a missing value and cannot tell the two apart.
                DEBUG.LogException("REGISTRY." + strName, e);
                return null;
            }
        }

        /// <summary>
        /// casting the int through uint keeps a DWORD such as 0xFFFFFFFF, read back as -1, at
        /// 4294967295 instead of sign-extending it; any other type, such as a string "42", goes
        /// through Convert.ToUInt64, whose exceptions are not caught here.
        /// </summary>
        static ulong ToULong(object oValue)
        {
            // a DWORD or QWORD comes back signed
            return oValue is int ? (uint)(int)oValue : oValue is long ? (ulong)(long)oValue : Convert.ToUInt64(oValue);
        }

        /// <summary>
        /// a missing value and a stored 0 read the same.
        /// </summary>
        static ulong GetULong(string strGuid, string strName)
        {
            object oValue = GetValue(strGuid, strName);
            return null == oValue ? 0 : ToULong(oValue);
        }

        /// <summary>
        /// any non-zero value counts as true, so 1 and 2 both read as true and a missing value as
        /// false.
        /// </summary>
        static bool GetBool(string strGuid, string strName)
        {
            return 0 != GetULong(strGuid, strName);
        }

        /// <summary>
        /// a missing value reads as "", and a DWORD comes back as its decimal text, for example
        /// "5".
        /// </summary>
        static string GetString(string strGuid, string strName)
        {
            return Convert.ToString(GetValue(strGuid, strName)) ?? "";
        }

        /// <summary>
        /// when the value is missing it returns false and leaves tValue as it was, so whatever the
        /// caller put there acts as the default.
        /// </summary>
        static bool GetRef<T>(string strGuid, string strName, ref T tValue)
        {
            object oValue = GetValue(strGuid, strName);
            if (null == oValue)
            {
                return false;
            }
            // ulong targets go through ToULong first because Convert.ChangeType would throw an
            // OverflowException on a DWORD read back as -1; string targets simply receive the
            // value's text.
            tValue = (T)Convert.ChangeType(typeof(T) == typeof(ulong) ? ToULong(oValue) : oValue, typeof(T));
            return true;
        }

        /// <summary>
        /// always from the service's own key; "a,,b " splits to "a" and "b ", the empty piece is
        /// dropped, then each piece is trimmed, giving ["a","b"]; a missing value yields an empty
        /// list.
        /// </summary>
        static List<string> GetCsv(string strName)
        {
            return GetString(null, strName).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
        }

        /// <summary>
        /// only the key's existence is checked, not any value inside it.
        /// </summary>
        internal static bool IsServiceInstalled()
        {
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(strRegistryKey))
            {
                return null != registryKey;
            }
        }

        /// <summary>
        /// the value name carries the index, e.g. 0 gives "Adapter0Guid"; strGuid is only
        /// overwritten when that value exists.
        /// </summary>
        internal static bool GetAdapterGuidForIndex(int iIndex, ref string strGuid)
        {
            return GetRef(null, "Adapter" + iIndex + "Guid", ref strGuid);
        }

        /// <summary>
        /// always returns true; listValue is replaced even when the value is missing, then with an
        /// empty list.
        /// </summary>
        internal static bool GetRegistryNetAllowDenyList(string strValueName, ref List<string> listValue)
        {
            listValue = GetCsv(strValueName);
            return true;
        }

        /// <summary>
        /// (timestamp, switched to a better AP, switched to a better network) triples
        /// </summary>
        internal static bool GetRegistryMITARIXTelemetryMemoCsv(ref List<string> listValue)
        {
            // the list is flat, so each triple takes three consecutive items, e.g. "t1,1,0,t2,0,1"
            // gives six; grouping is left to the caller.
            listValue = GetCsv("MITARIXTelemetryMemoCsv");
            return true;
        }

        /// <summary>
        /// (timestamp, voice mode with data, prioritized data, traffic shaped data) quadruples
        /// </summary>
        internal static bool GetRegistryDBWMTelemetryMemoCsv(ref List<string> listValue)
        {
            // flat as well, four consecutive items per quadruple.
            listValue = GetCsv("DBWMTelemetryMemoCsv");
            return true;
        }

        internal static PassiveModeState GetPassiveModeState(string strGuid)
        {
            // the number is cast straight to the enum, so a missing value gives the enum's zero
            // value and an unnamed number still casts.
            return (PassiveModeState)GetULong(strGuid, "PassiveMode");
        }

        static ScoreConfigParameterSet GetScoreConfigParameterSet(string strGuid)
        {
            // each limit is read on its own, so any that is missing is 0 while the others keep
            // their stored values.
            return new ScoreConfigParameterSet
            {
                SQMax = (uint)GetULong(strGuid, "SQMax"),
                PNMax = (uint)GetULong(strGuid, "PNMax"),
                MUMIMOMax = (uint)GetULong(strGuid, "MUMIMOMax"),
                MBPSBumpMax = (uint)GetULong(strGuid, "MBPSBumpMax"),
                QBSSBumpMax = (uint)GetULong(strGuid, "QBSSBumpMax"),
                NOISEMax = (uint)GetULong(strGuid, "NOISEMax"),
            };
        }

        internal static ScoreConfigParameterSet GetScoreCfgFromRegistry(string strGuid)
        {
            // with a null guid this returns the same set as GetDefaultScoreValues.
            return GetScoreConfigParameterSet(strGuid);
        }

        /// <summary>
        /// the defaults are the service's own values
        /// </summary>
        internal static ScoreConfigParameterSet GetDefaultScoreValues()
        {
            // null selects the service's own key in GetValue.
            return GetScoreConfigParameterSet(null);
        }

        /// <summary>
        /// the candidates are kept as a JSON array of objects with the keys of MAIN.CandidateToJson
        /// </summary>
        static List<Candidate> GetCandidates(string strGuid, string strName)
        {
            string strJson = GetString(strGuid, strName);
            // a missing or empty value gives an empty list without calling the parser.
            if (strJson == "")
            {
                return new List<Candidate>();
            }
            // records keep the order of the JSON array.
            return PIPE_HELPER.FromJson<CandidateRecord[]>(strJson).Select(x => x.ToCandidate()).ToList();
        }

        internal static bool PollRegistryForAPCandidates(string strGuid, ref List<Candidate> listCandidate)
        {
            // always true; listCandidate is replaced by the adapter's "Candidates" list, empty
            // when it is missing.
            listCandidate = GetCandidates(strGuid, "Candidates");
            return true;
        }

        internal static bool PollRegistryForAPNONCandidates(string strGuid, ref List<Candidate> listCandidate)
        {
            // same as PollRegistryForAPCandidates but from the "NoProfileCandidates" value.
            listCandidate = GetCandidates(strGuid, "NoProfileCandidates");
            return true;
        }

        /// <summary>
        /// a JSON array of arrays of strings, or null where the text is none
        /// </summary>
        internal static string[][] ConvertStringtoArrayOfArrayInternal(string strJson)
        {
            try
            {
                string[][] strArrayArray = PIPE_HELPER.FromJson<string[][]>(strJson);
                // one null row discards the whole result, e.g. [["a","b"],null] gives null rather
                // than one row.
                return null != strArrayArray && strArrayArray.All(x => null != x) ? strArrayArray : null;
            }
            catch (Exception)
            {
                // any parse failure, including text that isn't JSON at all, becomes null, as does
                // an empty value.
                return null;
            }
        }

        /// <summary>
        /// the [ssid, bssid] rows of a list, their strings \u-escaped
        /// </summary>
        static List<string[]> GetList(string strGuid, string strName)
        {
            // unparseable text falls back to no rows; rows shorter than two strings are dropped
            // and anything past the second is ignored, so [["x"],["s","b","c"]] yields the single
            // row [s, b].
            string[][] strArrayArray = ConvertStringtoArrayOfArrayInternal(GetString(strGuid, strName)) ?? new string[0][];
            return strArrayArray.Where(x => x.Length >= 2).Select(x => new[] { MAIN.FromUnicodeString(x[0]), MAIN.FromUnicodeString(x[1]) }).ToList();
        }

        internal static List<DenylistEntry> GetDenylistFromRegistry(string strGuid)
        {
            // rows become entries in order, ssid first, bssid second.
            return GetList(strGuid, "DenylistJson").Select(x => new DenylistEntry(x[0], x[1])).ToList();
        }

        internal static bool GetRegistryDenylistJson(string strGuid, ref string strJson)
        {
            // the raw JSON text, unparsed and not unescaped, for callers that need the stored
            // form.
            return GetRef(strGuid, "DenylistJson", ref strJson);
        }

        internal static List<AllowlistEntry> GetAllowlistFromRegistry(string strGuid)
        {
            return GetList(strGuid, "AllowlistJson").Select(x => new AllowlistEntry(x[0], x[1])).ToList();
        }

        internal static bool GetRegistryAllowlistJson(string strGuid, ref string strJson)
        {
            // the raw counterpart of GetAllowlistFromRegistry.
            return GetRef(strGuid, "AllowlistJson", ref strJson);
        }

        internal static ulong GetTorritixOptimizer()
        {
            // this and every getter down to ScoreDiffPercentage read the service's own key and
            // return 0 when the value is missing.
            return GetULong(null, "TorritixOptimizer");
        }

        internal static ulong GetIgnoreVPN()
        {
            return GetULong(null, "IgnoreVPN");
        }

        internal static ulong GetIDET()
        {
            return GetULong(null, "IDET");
        }

        internal static ulong GetServiceEnable()
        {
            return GetULong(null, "ServiceEnable");
        }

        internal static ulong GetRoamingEnable()
        {
            return GetULong(null, "RoamingEnable");
        }

        internal static ulong GetDBWMEnable()
        {
            return GetULong(null, "DBWMEnable");
        }

        internal static ulong GetRTAudioModeMbps()
        {
            return GetULong(null, "RTAudioModeMbps");
        }

        internal static ulong GetRTAudioMode()
        {
            return GetULong(null, "RTAudioMode");
        }

        internal static ulong GetDBWMProbeMonthBudgetMB()
        {
            return GetULong(null, "DBWMProbeMonthBudgetMB");
        }

        internal static ulong GetCacheDW()
        {
            return GetULong(null, "CacheDW");
        }

        internal static ulong GetPOSTMode()
        {
            return GetULong(null, "POSTMode");
        }

        internal static ulong GetEnablePilot()
        {
            return GetULong(null, "EnablePilot");
        }

        internal static ulong GetSurvey1()
        {
            return GetULong(null, "Survey1");
        }

        internal static ulong GetSurvey2()
        {
            return GetULong(null, "Survey2");
        }

        internal static ulong GetSurvey3()
        {
            return GetULong(null, "Survey3");
        }

        internal static ulong GetInstallTime()
        {
            return GetULong(null, "InstallTime");
        }

        internal static ulong GetQuietPeriod()
        {
            return GetULong(null, "QuietPeriod");
        }

        internal static ulong GetLBWeightMode()
        {
            return GetULong(null, "LBWeightMode");
        }

        internal static ulong ScoreDiffPercentage()
        {
            return GetULong(null, "ScoreDiffPercentage");
        }

        internal static bool GetVPNFound()
        {
            // this and the three LB getters below read the service's own key, with any non-zero
            // value meaning true.
            return GetBool(null, "VPNFound");
        }

        internal static bool IsLBAvailable()
        {
            return GetBool(null, "LBAvailable");
        }

        internal static bool IsLBEnabled()
        {
            return GetBool(null, "LBEnabled");
        }

        internal static bool IsLBPaused()
        {
            return GetBool(null, "LBPaused");
        }

        internal static bool GetRegistryNumWifiAdapters(ref ulong value)
        {
            // these GetRef readers leave the caller's variable alone and return false when the
            // value is missing; the ulong ones accept a DWORD or a QWORD.
            return GetRef(null, "NumWifiAdapters", ref value);
        }

        internal static bool GetRegistrySystemGuid(ref string value)
        {
            // a numeric value here would arrive as its text.
            return GetRef(null, "SystemGuid", ref value);
        }

        internal static bool GetRegistryDBSPrimaryAdapterGuid(ref string value)
        {
            return GetRef(null, "DBSPrimaryAdapterGuid", ref value);
        }

        internal static bool GetProfiledNetworksJson(ref string value)
        {
            return GetRef(null, "ProfiledNetworksJson", ref value);
        }

        internal static bool GetRegistryBootCounter(ref ulong value)
        {
            return GetRef(null, "BootCounter", ref value);
        }

        internal static bool GetRegistryAPScoreMaxDefault(ref ulong value)
        {
            return GetRef(null, "APScoreMaxDefault", ref value);
        }

        internal static bool GetRegistryAPScoreMaxDefault_AC(ref ulong value)
        {
            return GetRef(null, "APScoreMaxDefault_AC", ref value);
        }

        internal static bool GetRegistryAPScoreMaxDefault_Mid_AC(ref ulong value)
        {
            return GetRef(null, "APScoreMaxDefault_Mid_AC", ref value);
        }

        internal static bool GetRegistryAPScoreMaxDefault_Low_AC(ref ulong value)
        {
            return GetRef(null, "APScoreMaxDefault_Low_AC", ref value);
        }

        internal static bool IsServiceEnabled(string strGuid)
        {
            // these readers take the adapter guid; passing null would read the service's own key
            // instead.
            return GetBool(strGuid, "ServiceEnabled");
        }

        internal static bool IsAdapterEnabled(string strGuid)
        {
            return GetBool(strGuid, "AdapterEnabled");
        }

        internal static bool IsRadioEnabled(string strGuid)
        {
            return GetBool(strGuid, "RadioEnabled");
        }

        internal static bool IsVPNInhibited(string strGuid)
        {
            return GetBool(strGuid, "VPNInhibited");
        }

        internal static bool IsAirplaneModeInhibited(string strGuid)
        {
            return GetBool(strGuid, "AirplaneModeInhibited");
        }

        internal static bool IsDBSPrimary(string strGuid)
        {
            return GetBool(strGuid, "DBSPrimary");
        }

        internal static bool IsPreferPrivateEnabled(string strGuid)
        {
            return GetBool(strGuid, "PreferPrivate");
        }

        internal static bool IsLatchToPrivateEnabled(string strGuid)
        {
            return GetBool(strGuid, "LatchToPrivate");
        }

        internal static bool IsForceAutoConnectEnabled(string strGuid)
        {
            return GetBool(strGuid, "ForceAutoConnect");
        }

        internal static string GetAdapterGuid(string strGuid)
        {
            // these per-adapter string readers return "" when the value is missing.
            return GetString(strGuid, "AdapterGuid");
        }

        internal static string GetAdapterName(string strGuid)
        {
            return GetString(strGuid, "AdapterName");
        }

        internal static string GetAdapterDescription(string strGuid)
        {
            return GetString(strGuid, "AdapterDescription");
        }

        internal static string GetAdapterMac(string strGuid)
        {
            return GetString(strGuid, "AdapterMac");
        }

        internal static string GetAdapterHighestPHYClass(string strGuid)
        {
            return GetString(strGuid, "AdapterHighestPHYClass");
        }

        internal static string GetStatusMessage(string strGuid)
        {
            return GetString(strGuid, "StatusMessage");
        }

        internal static string GetCurrentNetwork(string strGuid)
        {
            return GetString(strGuid, "CurrentNetwork");
        }

        internal static string GetCurrentSsid(string strGuid)
        {
            return GetString(strGuid, "CurrentSsid");
        }

        internal static string GetCurrentBssid(string strGuid)
        {
            return GetString(strGuid, "CurrentBssid");
        }

        internal static string GetCurrentSsid_Secondary(string strGuid)
        {
            return GetString(strGuid, "CurrentSsid_Secondary");
        }

        internal static string GetCurrentBssid_Secondary(string strGuid)
        {
            return GetString(strGuid, "CurrentBssid_Secondary");
        }

        internal static string GetCurrentConnectStatus(string strGuid)
        {
            return GetString(strGuid, "CurrentConnectStatus");
        }

        internal static string GetSuggestedNetwork(string strGuid)
        {
            return GetString(strGuid, "SuggestedNetwork");
        }

        internal static string GetSuggestedNetworkSSID(string strGuid)
        {
            return GetString(strGuid, "SuggestedNetworkSSID");
        }

        internal static string GetSuggestedNetworkBSSID(string strGuid)
        {
            return GetString(strGuid, "SuggestedNetworkBSSID");
        }

        internal static string GetSuggestedNetworkBSSID2(string strGuid)
        {
            return GetString(strGuid, "SuggestedNetworkBSSID2");
        }

        internal static string GetSuggestedNetworkReason(string strGuid)
        {
            return GetString(strGuid, "SuggestedNetworkReason");
        }

        internal static string GetProfiledNetworksInRangeJsonString(string strGuid)
        {
            // returned as stored text; unlike the candidate lists it is not parsed here.
            return GetString(strGuid, "ProfiledNetworksInRangeJson");
        }

        internal static ulong GetScanInterval(string strGuid)
        {
            // these per-adapter numbers read 0 when missing.
            return GetULong(strGuid, "ScanInterval");
        }

        internal static ulong GetLQCThreshold(string strGuid)
        {
            return GetULong(strGuid, "LQCThreshold");
        }

        internal static ulong GetAPScoreThreshold(string strGuid)
        {
            return GetULong(strGuid, "APScoreThreshold");
        }

        internal static ulong GetScanCount(string strGuid)
        {
            return GetULong(strGuid, "ScanCount");
        }

        internal static ulong GetConnectedLinkRateTX(string strGuid)
        {
            return GetULong(strGuid, "ConnectedLinkRateTX");
        }

        internal static ulong GetConnectedLinkRateRX(string strGuid)
        {
            return GetULong(strGuid, "ConnectedLinkRateRX");
        }
    }

    /// <summary>
    /// a candidate access point as the service keeps it
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    class CandidateRecord
    {
        /// <summary>
        /// every member is a string, so numeric fields such as channel or score have to be JSON
        /// strings.
        /// </summary>
        [System.Runtime.Serialization.DataMember] public string ssid = "";
        [System.Runtime.Serialization.DataMember] public string bssid = "";
        [System.Runtime.Serialization.DataMember] public string channel = "";
        [System.Runtime.Serialization.DataMember] public string band = "";
        [System.Runtime.Serialization.DataMember] public string auto = "";
        [System.Runtime.Serialization.DataMember] public string cat = "";
        /// <summary>
        /// "class" is a C# keyword, so the member is named classStr and DataMember maps it back to
        /// the JSON key "class".
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "class")] public string classStr = "";
        [System.Runtime.Serialization.DataMember] public string channelwidths = "";
        [System.Runtime.Serialization.DataMember] public string load = "";
        [System.Runtime.Serialization.DataMember] public string lq = "";
        [System.Runtime.Serialization.DataMember] public string security = "";
        [System.Runtime.Serialization.DataMember] public string score = "";
        [System.Runtime.Serialization.DataMember] public string mumimo = "";
        [System.Runtime.Serialization.DataMember] public string scanned = "";
        [System.Runtime.Serialization.DataMember] public string corporate = "";
        [System.Runtime.Serialization.DataMember] public string coint = "";
        [System.Runtime.Serialization.DataMember] public string ano = "";

        internal Candidate ToCandidate()
        {
            // arguments go in the constructor's order, not the order of the fields (band and score
            // come before lq and cat); since all are strings, a misordered argument would compile
            // and quietly swap values.
            return new Candidate(ssid, bssid, band, score, lq, cat, auto, scanned, load, channel, classStr, security, mumimo, channelwidths, corporate, coint, ano);
        }
    }
}
