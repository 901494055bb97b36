/*
 * Wraps a background service in one client object. Reads mostly come straight from the static
 * REGISTRY or MAIN helpers, and writes go through PIPE_HELPER. Most property getters first throw
 * "Unauthorized" when MAIN.UnauthorizedPipeAccess is set, and setters that write through
 * PIPE_HELPER throw when it returns false. The constructor must run first, because it calls
 * MAIN.Initialize before any other MAIN call and sizes the APS array from the adapter count. MAIN,
 * REGISTRY and PIPE_HELPER are static, so all state they hold is shared by every instance, and the
 * finalizer disposes MAIN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;


namespace WelvoLor
{
    /// <summary>
    /// Data contract for a JSON reply with status, code and a string array; status and code keep
    /// their property names in JSON because their DataMember attributes set no Name.
    /// </summary>
    [DataContract]
    class ResponseForGetBssidsForNetwork
    {
        [DataMember]
        public string status { get; set; }

        [DataMember]
        public int code { get; set; }

        /// <summary>
        /// Name maps the JSON member "response" onto this property, so serialized text uses
        /// "response" rather than "bssids".
        /// </summary>
        [DataMember(Name = "response")]
        public string[] bssids { get; set; }
    }

    /// <summary>
    /// Data contract for a reply carrying status, code and a log text, each serialized under its
    /// property name.
    /// </summary>
    [DataContract]
    class ApplicationLogResponse
    {

        [DataMember]
        public string status { get; set; }

        [DataMember]
        public int code { get; set; }

        [DataMember]
        public string log { get; set; }
    }

    /// <summary>
    /// Gives one access point to service settings, telemetry and diagnostics; the per-adapter APS
    /// objects and the LB object are built once and handed out as they are.
    /// </summary>
    class WelvoLor : IWelvoLor
    {
        ILB _LB;
        /// <summary>
        /// Always has two slots; slot 1 holds an APS only when the constructor saw more than one
        /// Wi-Fi adapter, otherwise it is null, so users of APS must check index 1.
        /// </summary>
        IAPS[] _APS_array;

        /// <summary>
        /// Adapter count captured once at construction; NumberWifiAdapters asks MAIN again rather
        /// than returning this field.
        /// </summary>
        ulong NumWifiAdapters;


        /// <summary>
        /// t, t2 and f go unchanged to MAIN.Initialize, which must come before GetNumWifiAdapters.
        /// Example: a count of 2 gives APS(0) and APS(1); a count of 1, or even 0, gives APS(0) and
        /// null.
        /// </summary>
        public WelvoLor(string t, string t2, Func<string,string> f)
        {
            MAIN.Initialize(t, t2, f);
            _LB = new LB();

            NumWifiAdapters = MAIN.GetNumWifiAdapters();


            if (NumWifiAdapters > 1)
            {
                _APS_array = new IAPS[2];
                _APS_array[0] = new APS(0);
                _APS_array[1] = new APS(1);
            }
            else
            {
                _APS_array = new IAPS[2];
                _APS_array[0] = new APS(0);
                _APS_array[1] = null;
            }
        }




        /// <summary>
        /// Runs when the garbage collector finalizes this object, at a time it chooses, and
        /// disposes the static MAIN state.
        /// </summary>
        ~WelvoLor()
        {
            MAIN.Dispose();
        }

        /// <summary>
        /// With arg 1, sends an empty UI message with first argument 0 and then 1, each preceded by
        /// CallStrobeClient(null); any other arg skips these, and DisconnectStrobe runs in every
        /// case.
        /// </summary>
        public void Bye(int arg)
        {
            if (arg == 1)
            {
                MAIN.CallStrobeClient(null);
                PIPE_HELPER.SendUINoDelay(0, "", false, false);

                MAIN.CallStrobeClient(null);
                PIPE_HELPER.SendUINoDelay(1, "", false, false);
            }

            MAIN.DisconnectStrobe();
        }



        /// <summary>
        /// Returns false without asking the service when REGISTRY reports it is not installed; an
        /// exception from MAIN.IsServiceRunning is logged and also yields false, while the
        /// unauthorized check still throws.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                if (false == REGISTRY.IsServiceInstalled())
                    return false;
                try
                {
                    return MAIN.IsServiceRunning();
                }
                catch (Exception e)
                {
                    DEBUG.DEBUG_OUT(102, "[MITARIX]IsRunning: EXCEPTION - " + e.Message + "\n");
                }

                return false;
            }
        }



        /// <summary>
        /// Write-only; hands the value to MAIN with no authorization check and no failure signal to
        /// the caller.
        /// </summary>
        public string UpdateArt
        {
            set
            {
              MAIN.UpdateArt(value);
            }
        }
        



        /// <summary>
        /// PIPE_HELPER fills app_log through the ref parameter; on a false return the log is not
        /// returned and an exception with "E/S Connect Service Failure" is thrown instead.
        /// </summary>
        public string ApplicationLog
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                string app_log = "";

                if (false == PIPE_HELPER.GetApplicationLog(ref app_log))
                    throw new Exception("E/S Connect Service Failure");

                return app_log;

            }
        }

        /// <summary>
        /// Returns MAIN's value unchanged after the authorization check; the next few read-only
        /// properties follow the same pattern with MAIN or REGISTRY as the source.
        /// </summary>
        public string SystemGuid
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return MAIN.SystemGuid();
            }
        }

        public string DBSPrimaryAdapterGuid
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return MAIN.DBSPrimaryAdapterGuid();
            }
        }



        public string ProfiledNetworksJson
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");



                return MAIN.ProfiledNetworksJson();
            }
        }

        public bool VPNFound
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetVPNFound();
            }
        } // BOOL


        /// <summary>
        /// Queries MAIN on every read, so it can differ from the count the constructor used to size
        /// the APS array.
        /// </summary>
        public ulong NumberWifiAdapters
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");



                return MAIN.GetNumWifiAdapters();
            }
        }

        public ulong BootCounter
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");



                return MAIN.GetBootCounter();
            }
        }



        /// <summary>
        /// The four APScoreMaxDefault variants return MAIN's values without any change or caching.
        /// </summary>
        public ulong APScoreMaxDefault
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");



                return MAIN.APScoreMaxDefault(); ;
            }
        }


        public ulong APScoreMaxDefault_AC
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");



                return MAIN.APScoreMaxDefault_AC(); ;
            }
        }

        public ulong APScoreMaxDefault_Mid_AC
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");



                return MAIN.APScoreMaxDefault_Mid_AC(); ;
            }
        }

        public ulong APScoreMaxDefault_Low_AC
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");



                return MAIN.APScoreMaxDefault_Low_AC(); ;
            }
        }




        /// <summary>
        /// Reads and writes take different paths: the getter reads REGISTRY directly, while the
        /// setter sends the value through PIPE_HELPER without the authorization check and throws on
        /// a false return. The read-write properties below use the same split.
        /// </summary>
        public ulong TorritixOptimizerMode
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetTorritixOptimizer();
            }

            set
            {
                if (false == PIPE_HELPER.SetTorritixOptimizer(value))
                    throw new Exception("E/S Connect Service Failure");
            }
        }


        public ulong IgnoreVPN
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetIgnoreVPN();
            }

            set
            {
                if (false == PIPE_HELPER.SetIgnoreVPN(value))
                    throw new Exception("E/S Connect Service Failure");
            }
        }


        public ulong IDET
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetIDET();
            }

            set
            {
                if (false == PIPE_HELPER.SetIDET(value))
                    throw new Exception("E/S Connect Service Failure");
            }
        }


        /// <summary>
        /// Same split: REGISTRY.ScoreDiffPercentage for reads, PIPE_HELPER.ScoreDiffPercentage for
        /// writes.
        /// </summary>
        public ulong ScoreDiffPercentage
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.ScoreDiffPercentage();
            }

            set
            {
                if (false == PIPE_HELPER.ScoreDiffPercentage(value))
                    throw new Exception("E/S Connect Service Failure");
            }
        }

        /// <summary>
        /// This setter and the later ones throw "E/S Service Failure", unlike the "E/S Connect
        /// Service Failure" text of the setters above.
        /// </summary>
        public ulong ServiceEnable
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetServiceEnable();
            }

            set
            {
                if (!PIPE_HELPER.SetServiceEnable(value))
                    throw new Exception("E/S Service Failure");
            }
        }

        /// <summary>
        /// Only a stored value of exactly 1 reads as true; 0, 2 or any other number reads false.
        /// The setter writes 1 for true and 0 for false.
        /// </summary>
        public bool RoamingEnable
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return 1 == REGISTRY.GetRoamingEnable();
            }

            set
            {
                if (false == PIPE_HELPER.SetRoamingEnable((ulong)(value ? 1 : 0)))
                    throw new Exception("E/S Service Failure");
            }
        }



        /// <summary>
        /// Same exact-1 rule as RoamingEnable: a stored 2 reads as false.
        /// </summary>
        public bool DBWMEnable
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return (1 == REGISTRY.GetDBWMEnable());
            }

            set
            {
                if (false == PIPE_HELPER.SetDBWMEnable((ulong)(value ? 1 : 0)))
                    throw new Exception("E/S Service Failure");
            }
        }


        public ulong RTAudioModeMbps
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetRTAudioModeMbps();
            }

            set
            {
                if (false == PIPE_HELPER.SetRTAudioModeMbps(value))
                    throw new Exception("E/S Service Failure");
            }
        }



        /// <summary>
        /// Unlike RoamingEnable and DBWMEnable, any nonzero stored value reads as true, so a stored
        /// 2 gives true here.
        /// </summary>
        public bool RTAudioMode
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                if (0 != REGISTRY.GetRTAudioMode())
                {
                    return true;  // PC is always in RTAudioMode when back channel has  VoWiFi
                }

                return false;
            }

            set
            {
                if (false == PIPE_HELPER.SetRTAudioMode((ulong)(value ? 1 : 0)))
                    throw new Exception("E/S Service Failure");
            }
        }




        /// <summary>
        /// Stored and written as a plain ulong; no range is checked on this side.
        /// </summary>
        public ulong DBWMProbeMonthBudgetMB
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetDBWMProbeMonthBudgetMB();
            }

            set
            {
                if (false == PIPE_HELPER.SetDBWMProbeMonthBudgetMB(value))
                    throw new Exception("E/S Service Failure");
            }
        }


        /// <summary>
        /// No authorization check. Note the argument order: guid goes before index in the
        /// PIPE_HELPER call. Result text comes back through the ref parameter, and a false return
        /// throws.
        /// </summary>
        public string Diag1(int mode, int index, string guid)
        {
        	string str = "";
            if (false == PIPE_HELPER.Diag1(mode, guid, index, ref str))
                throw new Exception("E/S Service Failure");

            return str;
        }


        /// <summary>
        /// Like Diag1: no authorization check, the output arrives through the ref string, and a
        /// false return throws.
        /// </summary>
        public string Diag2(int ifindex, string mac)
        {
            string str = "";
            if (false == PIPE_HELPER.Diag2(ifindex, mac, ref str))
                throw new Exception("E/S Service Failure");

            return str;
        }



        /// <summary>
        /// Backed by REGISTRY.GetCacheDW and PIPE_HELPER.SetCacheDW, whose names differ from the
        /// property's.
        /// </summary>
        public ulong TelemetryConnectionsCSVFileSizeMB
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetCacheDW();
            }

            set
            {
                if (false == PIPE_HELPER.SetCacheDW(value))
                    throw new Exception("E/S Service Failure");
            }
        }

        public ulong POSTMode
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetPOSTMode();
            }

            set
            {
                if (false == PIPE_HELPER.SetPOSTMode(value))
                    throw new Exception("E/S Service Failure");
            }
        }

        /// <summary>
        /// Read-only; there is no setter through PIPE_HELPER.
        /// </summary>
        public ulong EnablePilot
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetEnablePilot();
            }
        }

        /// <summary>
        /// Read-once value: a nonzero value is returned and PIPE_HELPER is asked to set it back to
        /// 0, while zero triggers no write. The result of SetSurvey1 is ignored. Example: stored 3
        /// returns 3 and sends 0.
        /// </summary>
        public ulong Survey1
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                ulong val = REGISTRY.GetSurvey1();
                if (0 != val)
                    PIPE_HELPER.SetSurvey1(0);

                return val;
            }
        }

        /// <summary>
        /// Same read-and-reset pattern as Survey1.
        /// </summary>
        public ulong Survey2
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                ulong val = REGISTRY.GetSurvey2();
                if (0 != val)
                    PIPE_HELPER.SetSurvey2(0);

                return val;
            }
        }

        /// <summary>
        /// Same read-and-reset pattern as Survey1.
        /// </summary>
        public ulong Survey3
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                ulong val = REGISTRY.GetSurvey3();
                if (0 != val)
                    PIPE_HELPER.SetSurvey3(0);

                return val;
            }
        }



        public ulong InstallTime
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                return REGISTRY.GetInstallTime();
            }
        }


        public ulong QuietPeriod
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                return REGISTRY.GetQuietPeriod();
            }
        }

        /// <summary>
        /// Builds a new list on each read, filled by REGISTRY from the value named AllowListCSV.
        /// </summary>
        public List<string> NetAllowList
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                List<string> lsts = new List<string>();
                REGISTRY.GetRegistryNetAllowDenyList("AllowListCSV", ref lsts);
                return lsts;

            }
        }

        /// <summary>
        /// Builds a JSON array by hand. Backslashes are doubled before quotes are escaped; the
        /// reverse order would double the backslash added in front of each quote. Example: entries
        /// x and a"b give ["x", "a\"b"]; an empty list gives "[]".
        /// </summary>
        public string NetAllowListJson
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                // Reads through NetAllowList, which repeats the authorization check and fetches
                // from the registry again.
                List<string> lsts = NetAllowList;
                string strRetVal = "[";

                int iCnt = 0;
                bool fComma = false;

                foreach (string s in lsts)
                {
                    if (fComma)
                        strRetVal += ", ";

                    strRetVal += "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                    fComma = true;

                    // The count is checked after an entry is appended, so up to 10001 entries are
                    // written before the loop stops.
                    iCnt++;
                    if (iCnt > 10000)  // Just in case bad registry!
                        break;
                }


                strRetVal += "]";

                return strRetVal;
            }
        }



        /// <summary>
        /// Same as NetAllowList but reads the value named DenyListCSV.
        /// </summary>
        public List<string> NetDenyList
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");

                List<string> lsts = new List<string>();
                REGISTRY.GetRegistryNetAllowDenyList("DenyListCSV", ref lsts);
                return lsts;

            }
        }


        /// <summary>
        /// Same hand-built escaping and 10001-entry cap as NetAllowListJson, applied to the deny
        /// list.
        /// </summary>
        public string NetDenyListJson
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                List<string> lsts = NetDenyList;
                string strRetVal = "[";

                int iCnt = 0;
                bool fComma = false;

                foreach (string s in lsts)
                {
                    if (fComma)
                        strRetVal += ", ";

                    strRetVal += "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                    fComma = true;

                    iCnt++;
                    if (iCnt > 10000)  // Just in case bad registry!
                        break;
                }


                strRetVal += "]";

                return strRetVal;
            }
        }


        /// <summary>
        /// Merges two flat registry string lists into per-day records keyed by the first 10
        /// characters of each timestamp, then serializes them with the highest key first. Any
        /// exception, such as UInt32.Parse failing on a malformed count, is logged and the getter
        /// returns "{}" rather than a partial result.
        /// </summary>
        public string TelemtrySummaryStatsJson
        {
            get
            {
                if (true == MAIN.UnauthorizedPipeAccess)
                    throw new Exception("Unauthorized");


                string jsonResult = "{}";

                try
                {
                    #region GetRegistryMemoCSV
                    List<string> MemoString = new List<string>();
                    REGISTRY.GetRegistryMITARIXTelemetryMemoCsv(ref MemoString);

                    List<string> MemoStringVW= new List<string>();
                    REGISTRY.GetRegistryDBWMTelemetryMemoCsv(ref MemoStringVW);
                    #endregion

                    TelemtrySummaryStats RetVal = new TelemtrySummaryStats();

                    // The first list is read in groups of three (timestamp, better-AP count,
                    // better-network count) and the second in groups of four (timestamp, then
                    // three counts). Integer division drops a trailing partial group: 7 strings
                    // give 2 groups of three, and the seventh string is ignored.
                    int iRegCount = MemoString.Count / 3;
                    int iRegCountVW = MemoStringVW.Count / 4;

                    Dictionary<string, TelemtrySummaryStatsPerDay> TEMP_MEMO = new Dictionary<string, TelemtrySummaryStatsPerDay>();




                    if (iRegCount > 0)
                    {
                        for (int i = 0; i < iRegCount * 3; i += 3)
                        {
                            TelemtrySummaryStatsPerDay Part = new TelemtrySummaryStatsPerDay();
                            Part.Timestamp = MemoString[i];
                            // Counts are parsed before the length check, so a bad count throws
                            // even for a record that would have been skipped.
                            Part.NumberOfTimes_SwitchedToBetterAP = UInt32.Parse(MemoString[i + 1]);
                            Part.NumberOfTimes_SwitchedToBetterNetwork = UInt32.Parse(MemoString[i + 2]);

                            // Timestamps shorter than 10 characters give no key and are skipped; a
                            // later record with the same 10-character prefix replaces an earlier
                            // one.
                            if (Part.Timestamp.Length < 10)
                                continue;

                            TEMP_MEMO[Part.Timestamp.Substring(0, 10)] = Part;



                        }
                    }
                   

                    if (iRegCountVW > 0)
                    {
                        for (int i = 0; i < iRegCountVW * 4; i += 4)
                        {
                            TelemtrySummaryStatsPerDay PartVW = new TelemtrySummaryStatsPerDay();
                            PartVW.Timestamp = MemoStringVW[i];
                            PartVW.NumberOfTimes_VoiceModeWithData = UInt32.Parse(MemoStringVW[i + 1]);
                            PartVW.NumberOfTimes_PrioritizedData = UInt32.Parse(MemoStringVW[i + 2]);
                            PartVW.NumberOfTimes_TrafficShapedData = UInt32.Parse(MemoStringVW[i + 3]);

                            if (PartVW.Timestamp.Length < 10)
                                continue;

                            string strTemp1 = PartVW.Timestamp.Substring(0, 10);

                            // When the key already came from the first list, only the three counts
                            // are copied onto that record, which keeps its timestamp and switch
                            // counts. Otherwise the second list's record is stored as it is, and
                            // its switch counts stay unset. Repeated keys within the second list
                            // overwrite earlier counts.
                            if (TEMP_MEMO.ContainsKey(strTemp1))
                            {
                                TEMP_MEMO[strTemp1].NumberOfTimes_VoiceModeWithData= PartVW.NumberOfTimes_VoiceModeWithData;
                                TEMP_MEMO[strTemp1].NumberOfTimes_PrioritizedData  = PartVW.NumberOfTimes_PrioritizedData;
                                TEMP_MEMO[strTemp1].NumberOfTimes_TrafficShapedData= PartVW.NumberOfTimes_TrafficShapedData;
                            }
                            else
                            {
                                TEMP_MEMO[strTemp1] = PartVW;
                            }


                        }

                    }


                    // With no usable records, emits one all-zero entry stamped with the current
                    // local time in round-trip "o" format, so data_array is never empty.
                    if (0 == TEMP_MEMO.Count)
                    {
                        RetVal.data_array = new TelemtrySummaryStatsPerDay[1];
                        RetVal.data_array[0] = new TelemtrySummaryStatsPerDay();
                        RetVal.data_array[0].Timestamp = DateTime.Now.ToString("o");
                        RetVal.data_array[0].NumberOfTimes_VoiceModeWithData = 0;
                        RetVal.data_array[0].NumberOfTimes_PrioritizedData = 0;
                        RetVal.data_array[0].NumberOfTimes_TrafficShapedData = 0;
                        RetVal.data_array[0].NumberOfTimes_SwitchedToBetterAP = 0;
                        RetVal.data_array[0].NumberOfTimes_SwitchedToBetterNetwork = 0;

                    }
                    else
                    {
                        RetVal.data_array = new TelemtrySummaryStatsPerDay[TEMP_MEMO.Count];


                        int iCntTemp1 = 0;
                        // Keys are ordered descending as strings, for example "0002" before
                        // "0001", and copied in that order into an array sized to the dictionary
                        // count.
                        foreach (KeyValuePair<string, TelemtrySummaryStatsPerDay> kvp in TEMP_MEMO.OrderByDescending(i => i.Key))
                        {
                            RetVal.data_array[iCntTemp1++] = kvp.Value;
                        }

                        

                    }


                    // Writes the object into a memory stream and rewinds it to position 0 so the
                    // reader starts at the beginning; then the whole serialized text is read back
                    // as the result.
                    DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(TelemtrySummaryStats));
                    var mStream = new MemoryStream();
                    js.WriteObject(mStream, RetVal);
                    mStream.Position = 0;
                    var sr = new StreamReader(mStream);

                    string strRetVal = sr.ReadToEnd();
                    sr.Close();

                    jsonResult = strRetVal;

                }
                catch (Exception e)
                {
                    DEBUG.DEBUG_OUT(10, "[MITARIX]TelemtrySummaryStatsJson: EXCEPTION - " + e.Message + "\n");
                }


                return jsonResult;
            }
        }









        #region NON-STANDARD API
        /// <summary>
        /// Calls MAIN.ToUnicodeStringEx, not a method named ToUnicodeString.
        /// </summary>
        public string ToUnicodeString(string str)
        {
            return MAIN.ToUnicodeStringEx(str);
        }

        public string FromUnicodeString(string unicode_escaped)
        {
          return MAIN.FromUnicodeString(unicode_escaped);
        }



        /// <summary>
        /// A non-null client is stored in the static MAIN.m_NotificationClient and the notification
        /// thread is started. Null stops the thread in two rounds: KillNotificationThread(false),
        /// then after a 100 ms pause KillNotificationThread(true). Each round is followed by
        /// CallStrobeClient(null) and an empty UI message.
        /// </summary>
        public IWelvoLorNotifyClient NotificationClient
        {
            set
            {
                MAIN.m_NotificationClient = value;

                if (MAIN.m_NotificationClient != null)
                {
                    MAIN.StartNotificationThread();
                }
                else
                {
                    MAIN.KillNotificationThread(false);
                    MAIN.CallStrobeClient(null);
                    PIPE_HELPER.SendUINoDelay(0, "", false, false);
                    Thread.Sleep(100);

                    MAIN.KillNotificationThread(true);
                    MAIN.CallStrobeClient(null);
                    PIPE_HELPER.SendUINoDelay(0, "", false, false);
                }
            }
        }
        #endregion



        /// <summary>
        /// Returns the internal array itself, so changes a caller makes to its slots are seen here
        /// too; index 1 may be null.
        /// </summary>
        public IAPS[] APS
        {
            get
            {
                return _APS_array;
            }
        }


        /// <summary>
        /// Returns the object created in the constructor, with no authorization check.
        /// </summary>
        public ILB LB
        {
            get
            {
                return _LB;
            }
        }
    }

}
