// Stand-in for the access-point selection service (the "MITARIX++ MAIN service") at the other end of WelvoLor's pipes.
// Started before its clients: WelvoLorService.exe TOKEN SCANFILE
// It answers each command on the pipe WelvoLor.Command (one JSON line in, one JSON line out) when it carries TOKEN,
// keeps its state in the registry values WelvoLor's REGISTRY reads (HKLM\SOFTWARE\WelvoLor), and writes a WelvoLorEvent
// line to the subscribers of the pipe WelvoLor.Notification when its state changes. No radio is driven: the access points
// in range of each adapter are those of SCANFILE (see README.md), and a connect only records the connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using WelvoLor;

namespace WelvoLorService
{
    [DataContract]
    class Request
    {
        [DataMember] public string cmd;
        [DataMember] public string tok;
        [DataMember] public int index;
        [DataMember] public string guid;
        [DataMember] public string[] args;
    }

    [DataContract]
    class Reply
    {
        [DataMember(Order = 0)] public string status = "ok";
        [DataMember(Order = 1)] public int code;
        [DataMember(EmitDefaultValue = false, Order = 2)] public string log;
        [DataMember(EmitDefaultValue = false, Order = 3)] public string[] response;
    }

    [DataContract]
    class AccessPoint
    {
        [DataMember] public string ssid;
        [DataMember] public string bssid;
        [DataMember] public string channel;
        [DataMember] public string band;
        [DataMember] public string auto;
        [DataMember] public string cat;
        [DataMember(Name = "class")] public string classStr;
        [DataMember] public string channelwidths;
        [DataMember] public string load;
        [DataMember] public string lq;
        [DataMember] public string security;
        [DataMember] public string score;
        [DataMember] public string mumimo;
        [DataMember] public string scanned;
        [DataMember] public string corporate;
        [DataMember] public string coint;
        [DataMember] public string ano;
    }

    [DataContract]
    class Adapter
    {
        [DataMember] public string guid;
        [DataMember] public string name;
        [DataMember] public string description;
        [DataMember] public string mac;
        [DataMember] public string phyclass;
        [DataMember] public bool adapterdisabled;
        [DataMember] public bool radiooff;
        [DataMember] public bool airplanemode;
        [DataMember] public bool vpninhibited;
        [DataMember] public AccessPoint[] scan;
    }

    /// <summary>
    /// the scan file, what the service sees of this machine: the adapters with their state and the access points each sees,
    /// the networks with a profile, the net allow and deny lists, whether a VPN is up and the surveys pending
    /// </summary>
    [DataContract]
    class ScanFile
    {
        [DataMember] public Adapter[] adapters;
        [DataMember] public string[] profiles;
        [DataMember] public string[] netallowlist;
        [DataMember] public string[] netdenylist;
        [DataMember] public bool vpnfound;
        [DataMember] public int[] surveys;

        /// <summary>
        /// what the file leaves out is empty
        /// </summary>
        [OnDeserialized]
        void SetEmpty(StreamingContext streamingContext)
        {
            adapters = adapters ?? new Adapter[0];
            profiles = profiles ?? new string[0];
            netallowlist = netallowlist ?? new string[0];
            netdenylist = netdenylist ?? new string[0];
            surveys = surveys ?? new int[0];
            foreach (Adapter adapter in adapters)
            {
                adapter.scan = adapter.scan ?? new AccessPoint[0];
            }
        }
    }

    class Program
    {
        const string strRegistryKey = @"SOFTWARE\WelvoLor";

        static readonly object _oLock = new object();
        static readonly List<StreamWriter> _listSubscriber = new List<StreamWriter>();
        static readonly StringBuilder _stringBuilderLog = new StringBuilder();
        static string _strToken;
        static string _strScanFile;
        static DateTime _dateTimeScanFile;
        static ScanFile _scanFile;
        static List<string> _listProfile;

        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: WelvoLorService.exe TOKEN SCANFILE");
                return 2;
            }
            _strToken = args[0];
            _strScanFile = args[1];
            Start();

            var timerScan = new Timer(x => { lock (_oLock) { Scan(); } }, null, 1000, 1000);
            new Thread(() => Serve(PIPE_NAME_NOTIFICATION, Subscribe)) { IsBackground = true }.Start();
            Console.WriteLine("WelvoLor service running with {0} adapter(s)", _scanFile.adapters.Length);
            Serve(PIPE_NAME_COMMAND, Answer);
            return 0;
        }

        const string PIPE_NAME_COMMAND = "WelvoLor.Command";
        const string PIPE_NAME_NOTIFICATION = "WelvoLor.Notification";

        static string ToJson<T>(T t)
        {
            using (var memoryStream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(memoryStream, t);
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        static T FromJson<T>(string strJson)
        {
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(memoryStream);
            }
        }

        static string Unescape(string strEscaped)
        {
            return Regex.Replace(strEscaped ?? "", @"\\[uU]([0-9A-Fa-f]{4})", x => ((char)int.Parse(x.Groups[1].Value, NumberStyles.HexNumber)).ToString());
        }

        static string Escape(string str)
        {
            return string.Concat(str.Select(x => "\\u" + ((int)x).ToString("X4")));
        }

        static void Log(string strLine)
        {
            lock (_oLock)
            {
                _stringBuilderLog.AppendLine(DateTime.Now.ToString("o") + " " + strLine);
            }
        }

        #region registry
        static RegistryKey Key(string strGuid)
        {
            return Registry.LocalMachine.CreateSubKey(null == strGuid ? strRegistryKey : strRegistryKey + @"\Adapters\" + strGuid);
        }

        static void Set(string strGuid, string strName, object oValue)
        {
            using (RegistryKey registryKey = Key(strGuid))
            {
                registryKey.SetValue(strName, oValue is bool ? ((bool)oValue ? 1 : 0) : oValue);
            }
        }

        static object Get(string strGuid, string strName, object oDefault)
        {
            using (RegistryKey registryKey = Key(strGuid))
            {
                return registryKey.GetValue(strName, oDefault);
            }
        }

        static void SetDefault(string strGuid, string strName, object oValue)
        {
            if (null == Get(strGuid, strName, null))
            {
                Set(strGuid, strName, oValue);
            }
        }

        static bool GetBool(string strGuid, string strName)
        {
            return 0 != Convert.ToInt64(Get(strGuid, strName, 0));
        }
        #endregion

        /// <summary>
        /// writes what the service knows at start: its identity, its defaults, the adapters and what they see
        /// </summary>
        static void Start()
        {
            SetDefault(null, "SystemGuid", Guid.NewGuid().ToString("B"));
            SetDefault(null, "InstallTime", (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
            Set(null, "BootCounter", Convert.ToInt64(Get(null, "BootCounter", 0L)) + 1);
            Scan();
            Log("started");
        }

        /// <summary>
        /// reads the scan file anew where it has changed, and writes what it holds; it is watched once a second
        /// </summary>
        static void Scan()
        {
            if (File.GetLastWriteTimeUtc(_strScanFile) == _dateTimeScanFile)
            {
                return;
            }
            _dateTimeScanFile = File.GetLastWriteTimeUtc(_strScanFile);
            _scanFile = FromJson<ScanFile>(File.ReadAllText(_strScanFile));
            _listProfile = _scanFile.profiles.ToList();
            Set(null, "VPNFound", _scanFile.vpnfound);
            for (int i = 0; i < _scanFile.surveys.Length; i++)
            {
                Set(null, "Survey" + (i + 1), _scanFile.surveys[i]);
            }
            Set(null, "NumWifiAdapters", _scanFile.adapters.Length);
            Set(null, "DBSPrimaryAdapterGuid", _scanFile.adapters.Select(x => x.guid).FirstOrDefault() ?? "");
            Set(null, "LBAvailable", _scanFile.adapters.Length > 1);
            Set(null, "AllowListCSV", string.Join(",", _scanFile.netallowlist));
            Set(null, "DenyListCSV", string.Join(",", _scanFile.netdenylist));
            foreach (var tupleDefault in new[] { Tuple.Create("ServiceEnable", 1), Tuple.Create("APScoreMaxDefault", 100), Tuple.Create("APScoreMaxDefault_AC", 90), Tuple.Create("APScoreMaxDefault_Mid_AC", 70), Tuple.Create("APScoreMaxDefault_Low_AC", 50), Tuple.Create("ScoreDiffPercentage", 10), Tuple.Create("SQMax", 40), Tuple.Create("PNMax", 20), Tuple.Create("MUMIMOMax", 10), Tuple.Create("MBPSBumpMax", 10), Tuple.Create("QBSSBumpMax", 10), Tuple.Create("NOISEMax", 10) })
            {
                SetDefault(null, tupleDefault.Item1, tupleDefault.Item2);
            }

            for (int i = 0; i < _scanFile.adapters.Length; i++)
            {
                Adapter adapter = _scanFile.adapters[i];
                Set(null, "Adapter" + i + "Guid", adapter.guid);
                Set(adapter.guid, "AdapterGuid", adapter.guid);
                Set(adapter.guid, "AdapterName", adapter.name);
                Set(adapter.guid, "AdapterDescription", adapter.description);
                Set(adapter.guid, "AdapterMac", adapter.mac);
                Set(adapter.guid, "AdapterHighestPHYClass", adapter.phyclass);
                Set(adapter.guid, "DBSPrimary", 0 == i);
                Set(adapter.guid, "ScanCount", Convert.ToInt64(Get(adapter.guid, "ScanCount", 0L)) + 1);
                Set(adapter.guid, "StatusMessage", "scanning");
                Set(adapter.guid, "AdapterEnabled", !adapter.adapterdisabled);
                Set(adapter.guid, "RadioEnabled", !adapter.radiooff);
                Set(adapter.guid, "AirplaneModeInhibited", adapter.airplanemode);
                Set(adapter.guid, "VPNInhibited", adapter.vpninhibited);
                SetDefault(adapter.guid, "ServiceEnabled", 1);
                SetDefault(adapter.guid, "ScanInterval", 30);
                SetDefault(adapter.guid, "APScoreThreshold", 50);
                SetDefault(adapter.guid, "LQCThreshold", 20);
            }
            UpdateProfiles();
        }

        /// <summary>
        /// splits what an adapter sees into candidates with a profile and without, honouring the allow list where it has
        /// entries and else the deny list, and suggests the best candidate that is not the current network
        /// </summary>
        static void UpdateCandidates(Adapter adapter)
        {
            string strGuid0 = _scanFile.adapters[0].guid;
            List<string[]> listAllow = GetList(strGuid0, "AllowlistJson");
            List<string[]> listDeny = GetList(strGuid0, "DenylistJson");
            Func<AccessPoint, bool> isListed = (accessPoint) => (listAllow.Count > 0 ? listAllow : listDeny).Exists(x => x[0] == accessPoint.ssid && (x[1] == "" || x[1] == accessPoint.bssid));
            List<AccessPoint> listAccessPoint = adapter.scan.Where(x => listAllow.Count > 0 ? isListed(x) : !isListed(x)).OrderByDescending(x => GetScore(x)).ToList();

            Set(adapter.guid, "Candidates", ToJson(listAccessPoint.Where(x => _listProfile.Contains(x.ssid)).ToArray()));
            Set(adapter.guid, "NoProfileCandidates", ToJson(listAccessPoint.Where(x => !_listProfile.Contains(x.ssid)).ToArray()));
            Set(adapter.guid, "ProfiledNetworksInRangeJson", ToJson(listAccessPoint.Select(x => x.ssid).Where(x => _listProfile.Contains(x)).Distinct().ToArray()));

            string strCurrentBssid = Convert.ToString(Get(adapter.guid, "CurrentBssid", ""));
            AccessPoint accessPointSuggested = listAccessPoint.FirstOrDefault(x => _listProfile.Contains(x.ssid) && x.bssid != strCurrentBssid);
            Set(adapter.guid, "SuggestedNetwork", null == accessPointSuggested ? "" : accessPointSuggested.ssid + " " + accessPointSuggested.bssid);
            Set(adapter.guid, "SuggestedNetworkSSID", null == accessPointSuggested ? "" : accessPointSuggested.ssid);
            Set(adapter.guid, "SuggestedNetworkBSSID", null == accessPointSuggested ? "" : accessPointSuggested.bssid);
            Set(adapter.guid, "SuggestedNetworkBSSID2", null == accessPointSuggested ? "" : adapter.scan.Where(x => x.ssid == accessPointSuggested.ssid && x.band != accessPointSuggested.band).Select(x => x.bssid).FirstOrDefault() ?? "");
            Set(adapter.guid, "SuggestedNetworkReason", null == accessPointSuggested ? "" : "score " + accessPointSuggested.score);
        }

        static int GetScore(AccessPoint accessPoint)
        {
            int iScore;
            return int.TryParse(accessPoint.score, out iScore) ? iScore : 0;
        }

        static void UpdateProfiles()
        {
            Set(null, "ProfiledNetworksJson", ToJson(_listProfile.ToArray()));
            foreach (Adapter adapter in _scanFile.adapters)
            {
                UpdateCandidates(adapter);
            }
        }

        static List<string[]> GetList(string strGuid, string strName)
        {
            string strJson = Convert.ToString(Get(strGuid, strName, "[]"));
            return FromJson<string[][]>(strJson).Select(x => new[] { Unescape(x[0]), Unescape(x[1]) }).ToList();
        }

        static void Notify(string strType, string strGuid, string strData2 = "", string strData3 = "")
        {
            var welvoLorEvent = new WelvoLorEvent { evtNamespace = "MITARIX", evtCategory = "APS", evtType = strType, evtTimestamp = DateTime.Now.ToString("o"), evtState = true, evtData1 = strGuid, evtData2 = strData2, evtData3 = strData3, evtData4 = "", evtData5 = "" };
            Write(ToJson(welvoLorEvent));
        }

        /// <summary>
        /// writes a line to every subscriber; an empty line is a kick that wakes a waiting reader
        /// </summary>
        static void Write(string strLine)
        {
            lock (_listSubscriber)
            {
                foreach (StreamWriter streamWriter in _listSubscriber.ToList())
                {
                    try
                    {
                        streamWriter.WriteLine(strLine);
                        streamWriter.Flush();
                    }
                    catch (Exception)
                    {
                        _listSubscriber.Remove(streamWriter);
                    }
                }
            }
        }

        /// <summary>
        /// accepts the clients of a pipe, each on a thread of its own
        /// </summary>
        static void Serve(string strPipeName, Action<NamedPipeServerStream, StreamReader, StreamWriter> handle)
        {
            // the next instance is made before a client's handler may dispose its own, so that the pipe is never without
            // an instance: under Mono the last instance disposed takes the socket, and the clients waiting on it, along
            Func<NamedPipeServerStream> createPipe = () => new NamedPipeServerStream(strPipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
            NamedPipeServerStream pipeNext = createPipe();
            while (true)
            {
                NamedPipeServerStream pipe = pipeNext;
                pipe.WaitForConnection();
                pipeNext = createPipe();
                new Thread(() =>
                {
                    try
                    {
                        handle(pipe, new StreamReader(pipe, Encoding.UTF8), new StreamWriter(pipe, new UTF8Encoding(false)));
                    }
                    catch (Exception e)
                    {
                        Log("error: " + e.Message);
                    }
                }) { IsBackground = true }.Start();
            }
        }

        static void Subscribe(NamedPipeServerStream pipe, StreamReader streamReader, StreamWriter streamWriter)
        {
            Request request = FromJson<Request>(streamReader.ReadLine());
            bool bAuthorized = Unescape(request.tok) == _strToken;
            streamWriter.WriteLine(ToJson(new Reply { status = bAuthorized ? "ok" : "unauthorized", code = bAuthorized ? 0 : -1 }));
            streamWriter.Flush();
            if (!bAuthorized)
            {
                pipe.Dispose();
                return;
            }
            lock (_listSubscriber)
            {
                _listSubscriber.Add(streamWriter);
            }
        }

        static void Answer(NamedPipeServerStream pipe, StreamReader streamReader, StreamWriter streamWriter)
        {
            using (pipe)
            {
                Request request = FromJson<Request>(streamReader.ReadLine());
                string[] strArrayArgument = (request.args ?? new string[0]).Select(Unescape).ToArray();
                string strGuid = Unescape(request.guid);
                string strReply;
                if (Unescape(request.tok) != _strToken)
                {
                    strReply = ToJson(new Reply { status = "unauthorized", code = -1 });
                }
                else
                {
                    lock (_oLock)
                    {
                        Log(request.cmd + " " + request.index + " " + strGuid + " " + string.Join(" ", strArrayArgument));
                        Scan();
                    }
                    strReply = Execute(request.cmd, request.index, strGuid, strArrayArgument);
                }
                streamWriter.WriteLine(strReply);
                streamWriter.Flush();
            }
        }

        /// the registry values that the plain setters write, global and per adapter
        static readonly Dictionary<string, string> _dictionaryCommandToValue = new Dictionary<string, string>
        {
            { "SetTorritixOptimizer", "TorritixOptimizer" }, { "SetIgnoreVPN", "IgnoreVPN" }, { "SetIDET", "IDET" }, { "ScoreDiffPercentage", "ScoreDiffPercentage" },
            { "SetServiceEnable", "ServiceEnable" }, { "SetRoamingEnable", "RoamingEnable" }, { "SetDBWMEnable", "DBWMEnable" }, { "SetRTAudioModeMbps", "RTAudioModeMbps" },
            { "SetRTAudioMode", "RTAudioMode" }, { "SetDBWMProbeMonthBudgetMB", "DBWMProbeMonthBudgetMB" }, { "SetCacheDW", "CacheDW" }, { "SetPOSTMode", "POSTMode" },
            { "SetSurvey1", "Survey1" }, { "SetSurvey2", "Survey2" }, { "SetSurvey3", "Survey3" }, { "SetLBEnable", "LBEnabled" }, { "SetLBWeightMode", "LBWeightMode" },
            { "SetLBPaused", "LBPaused" }, { "SetServiceEnabled", "ServiceEnabled" }, { "SetPreferPrivateNetwork", "PreferPrivate" }, { "SetLatchToPrivateNetwork", "LatchToPrivate" },
            { "SetForceAutoConnect", "ForceAutoConnect" }, { "SetPassiveMode", "PassiveMode" }, { "SetScanInterval", "ScanInterval" }, { "SetLQCThreshold", "LQCThreshold" },
            { "SetAPScoreThreshold", "APScoreThreshold" },
        };

        static string Execute(string strCommand, int iIndex, string strGuid, string[] args)
        {
            Adapter adapter = _scanFile.adapters.FirstOrDefault(x => x.guid == strGuid);
            string strValue;
            if (_dictionaryCommandToValue.TryGetValue(strCommand, out strValue))
            {
                Set(iIndex < 0 ? null : strGuid, strValue, args[0] == "True" || args[0] == "False" ? (object)(args[0] == "True") : long.Parse(args[0]));
                return ToJson(new Reply());
            }

            lock (_oLock)
            {
                switch (strCommand)
                {
                    case "SendUINoDelay":
                        if (args[0] == "0" && args[2] == "False")
                        {
                            Write("");
                        }
                        return ToJson(new Reply());
                    case "SendClientDirectory":
                        return ToJson(new Reply());
                    case "GetApplicationLog":
                        return ToJson(new Reply { log = _stringBuilderLog.ToString() });
                    case "Diag1":
                        string strCurrentBssid = Convert.ToString(Get(strGuid, "CurrentBssid", ""));
                        AccessPoint accessPoint = null == adapter ? null : adapter.scan.FirstOrDefault(x => x.bssid == strCurrentBssid);
                        return ToJson(new Diag1 { blast = args[0], apscore = null == accessPoint ? "" : accessPoint.score, adapterclass = null == adapter ? "" : adapter.phyclass, apclass = null == accessPoint ? "" : accessPoint.classStr, status = null == adapter ? "unknown adapter" : "ok" });
                    case "Diag2":
                        Adapter adapterByMac = _scanFile.adapters.FirstOrDefault(x => x.mac == args[1]);
                        return ToJson(new Diag2 { blast = args[0], linkrate_tx_mbps = null == adapterByMac ? "" : Convert.ToString(Get(adapterByMac.guid, "ConnectedLinkRateTX", 0)), linkrate_rx_mbps = null == adapterByMac ? "" : Convert.ToString(Get(adapterByMac.guid, "ConnectedLinkRateRX", 0)), VPNFound = GetBool(null, "VPNFound"), status = null == adapterByMac ? "unknown adapter" : "ok" });
                    case "SaveScoreCfg":
                        string[] strArrayName = { "SQMax", "PNMax", "MUMIMOMax", "MBPSBumpMax", "QBSSBumpMax", "NOISEMax" };
                        for (int i = 0; i < strArrayName.Length; i++)
                        {
                            Set(strGuid, strArrayName[i], long.Parse(args[i]));
                        }
                        return ToJson(new Reply());
                    case "SaveDenylist":
                    case "SaveAllowlist":
                        // the lists are the system's: they are kept with the first adapter
                        string strList = strCommand == "SaveDenylist" ? "DenylistJson" : "AllowlistJson";
                        Set(_scanFile.adapters[0].guid, strList, ToJson(FromJson<string[][]>(args[0]).Select(x => x.Select(y => Escape(Unescape(y))).ToArray()).ToArray()));
                        UpdateProfiles();
                        Notify(strCommand == "SaveDenylist" ? "DenylistSaved" : "AllowlistSaved", strGuid);
                        return ToJson(new Reply());
                    case "GetBssidsForNetwork":
                        return ToJson(new Reply { response = null == adapter ? new string[0] : adapter.scan.Where(x => x.ssid == args[0]).Select(x => x.bssid).ToArray() });
                    case "DeleteProfile":
                        if (!_listProfile.Remove(args[0]))
                        {
                            return ToJson(new Reply { code = 1 });
                        }
                        UpdateProfiles();
                        Notify("ProfileDeleted", strGuid, args[0]);
                        return ToJson(new Reply());
                    case "ConnectToAP":
                        return ToJson(new Reply { code = Connect(adapter, args[0], args[1], args[2] != "" || args[3] == "True") });
                    case "SetAcceptAPSuggestion":
                        if (args[0] == "True" && null != adapter && Convert.ToString(Get(strGuid, "SuggestedNetworkSSID", "")) != "")
                        {
                            Connect(adapter, Convert.ToString(Get(strGuid, "SuggestedNetworkSSID", "")), Convert.ToString(Get(strGuid, "SuggestedNetworkBSSID", "")), false);
                        }
                        return ToJson(new Reply());
                    case "WFCP_Cancel":
                        if (args[0] == "True" && null != adapter)
                        {
                            Set(strGuid, "StatusMessage", "connect cancelled");
                        }
                        return ToJson(new Reply());
                    default:
                        return ToJson(new Reply { status = "unknown command", code = -1 });
                }
            }
        }

        /// <summary>
        /// 0: connected; 1: the target is not in range; 2: a VPN inhibits it; 3: the radio is off; 4: airplane mode; 5: the adapter is disabled
        /// </summary>
        static int Connect(Adapter adapter, string strSsid, string strBssid, bool bSaveProfile)
        {
            if (null == adapter || !GetBool(adapter.guid, "AdapterEnabled"))
            {
                return 5;
            }
            if (!GetBool(adapter.guid, "RadioEnabled"))
            {
                return 3;
            }
            if (GetBool(adapter.guid, "AirplaneModeInhibited"))
            {
                return 4;
            }
            if (GetBool(adapter.guid, "VPNInhibited"))
            {
                return 2;
            }
            AccessPoint accessPoint = adapter.scan.FirstOrDefault(x => x.ssid == strSsid && (strBssid == "" || x.bssid == strBssid));
            if (null == accessPoint)
            {
                return 1;
            }

            bool bSameNetwork = Convert.ToString(Get(adapter.guid, "CurrentSsid", "")) == strSsid;
            Set(adapter.guid, "CurrentSsid", accessPoint.ssid);
            Set(adapter.guid, "CurrentBssid", accessPoint.bssid);
            Set(adapter.guid, "CurrentNetwork", accessPoint.ssid + " " + accessPoint.bssid);
            Set(adapter.guid, "CurrentConnectStatus", "connected");
            Set(adapter.guid, "StatusMessage", "connected to " + accessPoint.ssid);
            if (bSaveProfile && !_listProfile.Contains(strSsid))
            {
                _listProfile.Add(strSsid);
            }
            UpdateProfiles();
            CountSwitch(bSameNetwork);
            Notify("Connect", adapter.guid, accessPoint.ssid, accessPoint.bssid);
            return 0;
        }

        /// <summary>
        /// counts today's switches to a better access point or network in the telemetry memo (date, AP switches, network switches)
        /// </summary>
        static void CountSwitch(bool bSameNetwork)
        {
            string strToday = DateTime.Now.ToString("yyyy-MM-dd");
            List<string> listMemo = Convert.ToString(Get(null, "MITARIXTelemetryMemoCsv", "")).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            int iIndex = listMemo.IndexOf(strToday);
            if (iIndex < 0)
            {
                listMemo.AddRange(new[] { strToday, "0", "0" });
                iIndex = listMemo.Count - 3;
            }
            int iField = iIndex + (bSameNetwork ? 1 : 2);
            listMemo[iField] = (int.Parse(listMemo[iField]) + 1).ToString();
            Set(null, "MITARIXTelemetryMemoCsv", string.Join(",", listMemo));
        }
    }
}
