namespace WelvoLor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.ServiceProcess;

    /// <summary>
    /// There is one instance per adapter index. Getters read state through REGISTRY by this
    /// adapter's guid. Setters go through PIPE_HELPER with the index and guid and turn a false
    /// result into an exception. Every getter throws "Unauthorized" while
    /// MAIN.UnauthorizedPipeAccess is set, before reading anything. The setters and the methods do
    /// not check it.
    /// </summary>
    internal class APS : IAPS
    {
        private int _index = -1;
        private string _guid = "";
        private string _guid_0 = "";    // we always use the index 0 instance for installing profile list data
        private string _guid_1 = "";

        /// <summary>
        /// These locks are static, so one lock serves the lists of every instance.
        /// </summary>
        private static readonly object _last_candidates_lock = new object();
        private static readonly object _last_np_candidates_lock = new object();

        /* these are optimistically generated after a successful call to WiFiConnect */
        /* vwifi can return true, but get bssid == NULL                               */
        /* we will only ever have a status for one bssid -- the last one             */
        /* MITARIX core will ALWAYS return "connected" after we've already done it here */
        /* generalized to remember ssid & bssid                                      */
        private string ConnectNow_CurrentConnectStatus = "";
        /// <summary>
        /// These hold the ssid, bssid and status of the last ConnectNow target that ended
        /// connected. An empty bssid means nothing is remembered.
        /// </summary>
        private string ConnectNow_ssid = "";
        private string ConnectNow_bssid = "";
        System.Guid _guidAsGuid;

        public APS(int index)
        {
            _index = index;
            // The guids for indexes 0 and 1 are looked up whatever this instance's own index is.
            REGISTRY.GetAdapterGuidForIndex(_index, ref _guid);
            REGISTRY.GetAdapterGuidForIndex(0, ref _guid_0);
            REGISTRY.GetAdapterGuidForIndex(1, ref _guid_1);

            // A guid that does not parse is only logged. The instance is still built, and
            // _guidAsGuid keeps its default.
            try
            {
                _guidAsGuid = System.Guid.Parse(_guid);
            }
            catch (System.Exception ex)
            {
                DEBUG.DEBUG_OUT(10, "[MITARIX]" + string.Format("APS(index={0}): EXCEPTION parsing guid {1} -- {2}" + "\n", index, _guid, ex.Message));
            }
        }

        public bool Enabled
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsServiceEnabled(_guid);
            }
            set
            {
                // The setter does not make the UnauthorizedPipeAccess check the getter makes. A
                // refused change surfaces only as an exception.
                if (!PIPE_HELPER.SetServiceEnable(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public string AdapterGuid
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetAdapterGuid(_guid);
            }
        }

        public string AdapterName
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetAdapterName(_guid);
            }
        }

        public string AdapterDescription
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetAdapterDescription(_guid);
            }
        }

        public string AdapterMac
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetAdapterMac(_guid);
            }
        }

        public string AdapterHighestPHYClass
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetAdapterHighestPHYClass(_guid);
            }
        }

        public bool AdapterEnabled
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsAdapterEnabled(_guid);
            }
        }

        public bool RadioEnabled
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsRadioEnabled(_guid);
            }
        }

        public bool VPNInhibited
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsVPNInhibited(_guid);
            }
        }

        public bool AirplaneModeInhibited
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsAirplaneModeInhibited(_guid);
            }
        }

        public bool IsDBSPrimary
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsDBSPrimary(_guid);
            }
        }

        public bool PreferPrivateEnabled
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsPreferPrivateEnabled(_guid);
            }
            set
            {
                if (!PIPE_HELPER.SetPreferPrivateNetwork(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public bool LatchToPrivateEnabled
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsLatchToPrivateEnabled(_guid);
            }
            set
            {
                if (!PIPE_HELPER.SetLatchToPrivateNetwork(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public bool ForceAutoConnectEnabled
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsForceAutoConnectEnabled(_guid);
            }
            set
            {
                if (!PIPE_HELPER.SetForceAutoConnect(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public PassiveModeState PassiveMode
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetPassiveModeState(_guid);
            }
            set
            {
                // The enum goes across the pipe as its underlying number.
                if (!PIPE_HELPER.SetPassiveModeUlong(_index, _guid, (ulong)value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public ulong ScanInterval
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetScanInterval(_guid);
            }
            set
            {
                if (!PIPE_HELPER.SetScanInterval(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public ulong LQCThreshold
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetLQCThreshold(_guid);
            }
            set
            {
                if (!PIPE_HELPER.SetLQCThreshold(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public ulong ScoreThreshold
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetAPScoreThreshold(_guid);
            }
            set
            {
                if (!PIPE_HELPER.SetAPScoreThreshold(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public ScoreConfigParameterSet ScoreConfiguration
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetScoreCfgFromRegistry(_guid);
            }

            set
            {
                if (!PIPE_HELPER.SaveScoreCfgToRegistry(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public ScoreConfigParameterSet DefaultScoreConfiguration
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                // These defaults are not tied to an adapter, so every instance gets the same
                // values.
                return REGISTRY.GetDefaultScoreValues();
            }
        }

        public string StatusMessage
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetStatusMessage(_guid);
            }
        }

        public string CurrentNetwork
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetCurrentNetwork(_guid);
            }
        }

        public string CurrentNetworkSsid
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetCurrentSsid(_guid);
            }
        }

        public string CurrentNetworkBssid
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetCurrentBssid(_guid);
            }
        }
        public string CurrentNetworkSsid_Secondary
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetCurrentSsid_Secondary(_guid);
            }
        }

        public string CurrentNetworkBssid_Secondary
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetCurrentBssid_Secondary(_guid);
            }
        }

        public ulong ScanCount
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetScanCount(_guid);
            }
        }

        public ulong ConnectedLinkRateTX
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetConnectedLinkRateTX(_guid);
            }
        }

        public ulong ConnectedLinkRateRX
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetConnectedLinkRateRX(_guid);
            }
        }

        public string CurrentConnectStatus
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }

                // check the ConnectNow() status

                if (ConnectNow_bssid != "")
                {
                    // for now, make sure the target is still the the selected bssid
                    string curr_bssid = REGISTRY.GetCurrentBssid(_guid);
                    // The remembered ConnectNow status wins only while both the current ssid and
                    // bssid still equal its target.
                    string curr_ssid = REGISTRY.GetCurrentSsid(_guid);

                    if (curr_bssid == ConnectNow_bssid && curr_ssid == ConnectNow_ssid)
                    {
                        DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].CurrentConnectStatus returning ConnectNow_CurrentConnectStatus={1}, ConnectNow_bssid={2}, ConnectNow_ssid={3}" + "\n", _index, ConnectNow_CurrentConnectStatus, ConnectNow_bssid, ConnectNow_ssid));
                        return ConnectNow_CurrentConnectStatus;
                    }
                    else
                    {
                        // Once the adapter is elsewhere, the memory is dropped. Returning to the
                        // same target later reports the registry status.
                        SetConnectNowStatus("", "", "");
                    }
                }

                // if no "connectNow()" status pending, return the normal status
                // IMPORTANT -- when called across the PIPE, this MUST be a "3 liner"
                // MITARIX++ will *update* the packet code with individual MITARIX values
                // otherwise, when we call this locally, it will not prepend "MITARIX++ APS[]"
                return REGISTRY.GetCurrentConnectStatus(_guid);
            }
        }

        public string SuggestedNetwork
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetSuggestedNetwork(_guid);
            }
        }
        
        public string SuggestedNetworkSSID
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetSuggestedNetworkSSID(_guid);
            }
        }

        public string SuggestedNetworkBSSID
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetSuggestedNetworkBSSID(_guid);
            }
        }

        public string SuggestedNetworkBSSID2
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetSuggestedNetworkBSSID2(_guid);
            }
        }

        public string SuggestedNetworkReason
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetSuggestedNetworkReason(_guid);
            }
        }
        public bool AcceptAPSuggestion
        {
            set
            {
                if (!PIPE_HELPER.SetAcceptAPSuggestion(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public bool WFCP_Cancel
        {
            set
            {
                if (!PIPE_HELPER.WFCP_Cancel(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public string ProfiledNetworksInRangeJson
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetProfiledNetworksInRangeJsonString(_guid);
            }
        }

        /// <summary>
        /// This is the last list stored by CandidatesList; reading it does not poll.
        /// </summary>
        internal List<Candidate> LastCandidatesList
        {
            get
            {
                lock (_last_candidates_lock)
                {
                    // A copy is returned, so the caller can enumerate it while a later poll swaps
                    // in a new list. Before any poll the result is an empty list.
                    return _last_candidates != null ? _last_candidates.ToList() : new List<Candidate>();
                }
            }
        }

        internal List<Candidate> LastNoProfileCandidatesList
        {
            get
            {
                lock (_last_np_candidates_lock)
                {
                    return _last_noprofile_candidates != null ? _last_noprofile_candidates.ToList() : new List<Candidate>();
                }
            }
        }

        internal List<Candidate> LastCombinedCandidatesList
        {
            get
            {
                // Profiled candidates come first, then the no-profile ones. Each half is copied
                // under its own lock, so the two can come from different polls.
                return LastCandidatesList.Concat(LastNoProfileCandidatesList).ToList();
            }
        }

        private List<Candidate> _last_candidates;
        private List<Candidate> _last_noprofile_candidates;

        public List<Candidate> CandidatesList
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                // Reading this list makes this adapter MAIN's selected one. ConnectNow connects
                // the adapter in MAIN.SelectedGuidAsGuid, not _guid.
                MAIN.SelectedIndex = _index;    // this is done, so we can do ConnectAP correctly
                MAIN.SelectedGuid = _guid;      // this is done, so we can do ConnectAP correctly
                try
                {
                    // If the guid does not parse, SelectedIndex and SelectedGuid have already
                    // changed while SelectedGuidAsGuid keeps the earlier adapter.
                    MAIN.SelectedGuidAsGuid = System.Guid.Parse(_guid);
                }
                catch (System.Exception ex)
                {
                    DEBUG.DEBUG_OUT(10, "[MITARIX]" + "CandidatesList: EXCEPTION parsing guid " + _guid + " -- " + ex.Message + "\n");
                }
                var ret_list = new List<Candidate>();
                REGISTRY.PollRegistryForAPCandidates(_guid, ref ret_list);
                lock (_last_candidates_lock)
                {
                    // threads could be writing to _last_candidates when this is called
                    _last_candidates = ret_list;
                }
                // The caller gets the same list object that is stored, so changes it makes show up
                // in later LastCandidatesList copies.
                return ret_list;
            }
        }

        public string CandidatesListJson
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                // Reading the JSON polls the registry anew and changes MAIN's selection, just as
                // CandidatesList does.
                return MAIN.CandidatesToJson(CandidatesList, -1);
            }
        }

        public List<Candidate> NoProfileCandidatesList
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                // As with CandidatesList, reading this changes MAIN's selected adapter.
                MAIN.SelectedIndex = _index;    // this is done, so we can do ConnectAP correctly
                MAIN.SelectedGuid = _guid;      // this is done, so we can do ConnectAP correctly
                try
                {
                    MAIN.SelectedGuidAsGuid = System.Guid.Parse(_guid);
                }
                catch (System.Exception ex)
                {
                    DEBUG.DEBUG_OUT(10, "[MITARIX]" + "NoProfileCandidatesList: EXCEPTION parsing guid " + _guid + " -- " + ex.Message + "\n");
                }
                var ret_list = new List<Candidate>();
                // This works like CandidatesList for the profile-less candidates, with its own
                // store and lock.
                REGISTRY.PollRegistryForAPNONCandidates(_guid, ref ret_list);
                lock (_last_np_candidates_lock)
                {
                    // threads could be writing to _last_noprofile_candidates when this is called
                    _last_noprofile_candidates = ret_list;
                }
                return ret_list;
            }
        }

        public string NoProfileCandidatesListJson
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return MAIN.CandidatesToJson(NoProfileCandidatesList, -1);
            }
        }

        /* Wi-Fi Profiles DENYLIST Registry Entry */
        /* If either ALLLOW or DENY entries exist -- Only ALLOW entries are honored */

        public List <DenylistEntry> Denylist
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }

                // The list is read through the index-0 guid on every instance, but written with
                // this instance's index and guid.
                return REGISTRY.GetDenylistFromRegistry(_guid_0);
            }
            set
            {
                if (!PIPE_HELPER.SaveDenylistToRegistry(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public string DenylistJson
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }

                string json = ""; // all of it (any adapter)
                if (REGISTRY.GetRegistryDenylistJson(_guid_0, ref json))
                {
                    // Stored JSON is passed through MAIN.FromUnicodeString. When nothing can be
                    // read, the result is an empty JSON array.
                    return MAIN.FromUnicodeString(json);
                }
                else
                {
                    return "[]";
                }
            }
            set
            {
                // A value that does not parse to an array of arrays is dropped without an
                // exception.
                string[][] arrayarray = REGISTRY.ConvertStringtoArrayOfArrayInternal(value);
                if (arrayarray != null)
                {
                    // handle the case of a pre-escaped JSON string -- since it has '\' character(s)

                    if (value.Contains (@"\u"))
                    {
                        // The original text is sent, so its escapes reach the service unchanged.
                        if (!PIPE_HELPER.SaveDenylistToRegistryInternal(_index, _guid, value))
                        {
                            throw new System.Exception("E/S Service Failure");
                        }
                    }
                    else
                    {
                        // string has not be escaped -- so put it across normally
                        // if you call this with a raw string -- any '\' character(s) in the data
                        // will break it

                        if (!PIPE_HELPER.SaveDenylistToRegistryInternal(_index, _guid, arrayarray))
                        {
                            throw new System.Exception("E/S Service Failure");
                        }
                    }
                }
            }
        }

        /* Wi-Fi Profiles ALLOWLIST Registry Entry */
        /* If either ALLLOW or DENY entries exist -- Only ALLOW entries are honored */

        public List<AllowlistEntry> Allowlist
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }

                // As with Denylist, the list is read through the index-0 guid and written with
                // this instance's guid.
                return REGISTRY.GetAllowlistFromRegistry(_guid_0);
            }
            set
            {
                if (!PIPE_HELPER.SaveAllowlistToRegistry(_index, _guid, value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public string AllowlistJson
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }

                string json = ""; // all of it (any adapter)
                if (REGISTRY.GetRegistryAllowlistJson(_guid_0, ref json))
                {
                    return MAIN.FromUnicodeString(json);
                }
                else
                {
                    return "[]";
                }
            }
            set
            {
                // Parsing and routing are the same as in DenylistJson.
                string[][] arrayarray = REGISTRY.ConvertStringtoArrayOfArrayInternal(value);
                if (arrayarray != null)
                {
                    // handle the case of a pre-escaped JSON string -- since it has '\' character(s)

                    if (value.Contains (@"\u"))
                    {
                        if (!PIPE_HELPER.SaveAllowlistToRegistryInternal(_index, _guid, value))
                        {
                            throw new System.Exception("E/S Service Failure");
                        }
                    }
                    else
                    {
                        // string has not be escaped -- so put it across normally
                        // if you call this with a raw string -- any '\' character(s) in the data
                        // will break it

                        if (!PIPE_HELPER.SaveAllowlistToRegistryInternal(_index, _guid, arrayarray))
                        {
                            throw new System.Exception("E/S Service Failure");
                        }
                    }
                }
            }
        }

        public List<string> GetBssidsForNetwork(string ssid)
        {
            // There is no UnauthorizedPipeAccess check here. The list is whatever PIPE_HELPER
            // returns.
            return PIPE_HELPER.GetBssidsForNetwork(_index, _guid, ssid);
        }

        public bool DeleteProfile(string ssid)
        {
            // 0 means deleted. A negative code is a service failure and throws. Any positive code
            // returns false.
            int err = PIPE_HELPER.DeleteProfile(_index, _guid, ssid);
            if (err == 0)
            {
                return true;
            }

            if (err < 0)
            {
                throw new System.Exception("E/S Service Failure");
            }

            return false;
        }

        private void SetConnectNowStatus(string status, string ssid, string bssid)
        {
            // All three are set together. An empty bssid is what CurrentConnectStatus tests for.
            ConnectNow_CurrentConnectStatus = status;
            ConnectNow_ssid = ssid;
            ConnectNow_bssid = bssid;
            DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].SetConnectNowStatus [{1}] [{2}] [{3}]" + "\n", _index, ConnectNow_CurrentConnectStatus, ConnectNow_ssid, ConnectNow_bssid));
        }

        /// <summary>
        /// Connect to BSSID
        /// </summary>
        /// <param name="ssid"></param>
        /// <param name="profile_xml"></param>
        /// <returns></returns>
        /// 
        /* RETURN ERROR VALUES FOR ConnectAP() */
        /* return 0 for successfull attempt */
        /* return 1 for target missing */
        /* return anything less than 0 for a service error */

        private bool ConnectNow(string ssid, string bssid, string profile_xml, bool save_profile, out bool forceWCP, out int additionaError)
        {
            // This tries a direct connect through MAIN._wlanClient and returns true only when the
            // adapter ends on the target bssid. False tells the caller to go through the pipe,
            // with forceWCP and additionaError saying why. With a non-empty profile_xml nothing is
            // tried, and false returns at once with forceWCP false and additionaError 0.
            additionaError = 0;

            // The status is cleared first, so a failed attempt leaves no status behind from an
            // earlier one.
            SetConnectNowStatus("", "", "");

            string secondate_bssid = "";
            string target_security = "";

            // first, try a quick app-level WiFiConnect thru WlanAPI
            // for a profiled target, it will not present consent UX
            // secondary_bssid to specify BSSID on other MLO link:
            // https://learn.microsoft.com/en-us/windows/win32/api/wlanapi/ns-wlanapi-wlan_connection_parameters

            // there is some code that I took from another app that will try to determine security
            // of the target BSSID -- the open hotspot use case is this --
            // you launch an app, and is will invoke Connect for a given SSID,BSSID pair
            // the location of this code is not ideal, can be easily refactored, it
            // is just how I did the quick change to get it working

            // GET SECURITY OF TARGET

            var last_combined = LastCombinedCandidatesList;     // used for security and secondary_bssid..

            // Security comes from the last polled candidates. A target not found in them gets an
            // empty security and is treated as not open.
            bool target_is_open = false;

            // Only a DBS primary adapter looks for a companion bssid on another band.
            if (!IsDBSPrimary)
            {
                if (last_combined != null && last_combined.Count > 0)
                {
                    foreach (var c in last_combined)
                    {
                        if (c.ssid == ssid && c.bssid == bssid)
                        {
                            target_security = c.security;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Secondary BSSID for CONNECT API
                // https://learn.microsoft.com/en-us/windows/win32/api/wlanapi/ns-wlanapi-wlan_connection_parameters

                if (last_combined != null && last_combined.Count > 0)
                {
                    // The candidates are sorted best score first on a fresh copy, so the companion
                    // picked is the highest-scoring one. The stored lists keep their order.
                    last_combined.Sort((a, b) => b.score.CompareTo(a.score));

                    string target_band = "";
                    foreach (var c in last_combined)
                    {
                        if (c.ssid == ssid && c.bssid == bssid)
                        {
                            target_band = c.band;
                            target_security = c.security;
                            break;
                        }
                    }

                    // look for secondary BSSID
                    if (target_band.Length > 0)
                    {
                        bool target_initial_5_or_6 = false;
                        // Band names are compared exactly. A target on 5Ghz or 6Ghz takes only a
                        // 2.4Ghz companion; otherwise any other band will do. Example: a 2.4Ghz
                        // target with companions on 6Ghz scoring 80 and 5Ghz scoring 70 picks the
                        // 6Ghz one.
                        if (target_band == "5Ghz" || target_band == "6Ghz")
                        {
                            target_initial_5_or_6 = true;
                        }

                        foreach (var c in last_combined)
                        {
                            if (c.ssid == ssid && c.bssid != bssid)
                            {
                                if (target_band != c.band)
                                {
                                    // try to pick a 2.4Ghz companion if target is 5 or 6, else just take one
                                    if (target_initial_5_or_6)
                                    {
                                        if (c.band == "2.4Ghz")
                                        {
                                            secondate_bssid = c.bssid;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        secondate_bssid = c.bssid;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Only security "1" counts as open. Any other value, empty included, needs a profile.
            target_is_open = target_security == "1";

            forceWCP = false;   // because we are optimistic and assume the WlanAPILayer call will work
                                // and return TRUE -- but the WLAN_NOTIFICATION may report failure
                                // in which case, we need to ask the service to issue a WCP control command
                                // and we need to restore some state in the service

            if (profile_xml.Length == 0)
            {
                // not an XML profiled connect

                if (MAIN._wlanClient != null)
                {
                    // Profiles for the selected adapter are refreshed before the profile map below
                    // is read.
                    MAIN._wlanClient.RefreshProfilesForInterface(MAIN.SelectedGuidAsGuid, null);

                    // for an open network, we don't need to check the profile name --
                    // we are simply using the ssid and bssid to retrieve the network

                    if (target_is_open || WlanClient._dictionaryGuid2dictionarySSID2ProfileName[MAIN.SelectedGuidAsGuid] != null)
                    {
                        // target_is_open represents a "shortcut", if the target exists as a profile,
                        // just try to connect using the existing profile -- using the profile
                        // that connect has the same effect as our "best effort" -- MITARIX will periodically
                        // recaluclate which BSSID to use for each profiled SSID,
                        // we just want to start that process early (a "quick work start")

                        if (target_is_open || WlanClient._dictionaryGuid2dictionarySSID2ProfileName[MAIN.SelectedGuidAsGuid].ContainsKey(ssid))
                        {
                            // An open target has no profile name, and null is passed to
                            // WifiConnect for it.
                            string profileName = target_is_open ? "" : WlanClient._dictionaryGuid2dictionarySSID2ProfileName[MAIN.SelectedGuidAsGuid][ssid];

                            // An empty profile name is treated like a missing one: nothing is
                            // tried and false is returned.
                            if (target_is_open || profileName.Length > 0)
                            {
                                // the ConnectNow() method must return a status,
                                // immediately, this blocks that operation,
                                // but is the only way to understand whether or not
                                // to fall back to the Pipe --> Service command

                                try
                                {
                                    // for UX shown with Open Connect, we cannot disconnect

                                    string curr_bssid = REGISTRY.GetCurrentBssid(_guid);

                                    if (target_is_open)
                                    {
                                        DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - WifiConnect to WLAN API -- [OPEN CONNECT]" + "\n", _index, ssid, bssid));
                                    }
                                    else
                                    {
                                        DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - WifiConnect to WLAN API -- using profile={3}" + "\n", _index, ssid, bssid, profileName));
                                    }

                                    // This connects the adapter in MAIN.SelectedGuidAsGuid. Open
                                    // targets use discovery mode and the others use their profile.
                                    // An empty secondate_bssid means no companion was found.
                                    MAIN._wlanClient.WifiConnect(MAIN.SelectedGuidAsGuid,
                                                                 target_is_open ?
                                                                 NativeWifi.WLAN_CONNECTION_MODE.wlan_connection_mode_discovery_unsecure :
                                                                 NativeWifi.WLAN_CONNECTION_MODE.wlan_connection_mode_profile,
                                                                 NativeWifi.DOT11_BSS_TYPE.dot11_BSS_type_infrastructure,
                                                                 bssid, secondate_bssid,
                                                                 target_is_open ? null : profileName);

                                    // asynchronous
                                    // wait for Connect to finish
                                    // while waiting, update the MITARIX Connect status string

                                    bool ret = true;

                                    // There are up to 30 checks one second apart, so the caller
                                    // can be blocked for about 30 seconds. If the connect has not
                                    // finished by then, ret is still true and the bssid check
                                    // below decides.
                                    int maxloops = 30;
                                    while (maxloops-- > 0)
                                    {
                                        if (MAIN._wlanClient.HasLastConnectFinished())
                                        {
                                            if (MAIN._wlanClient.HasLastConnectFailed())
                                            {
                                                // Connect returned TRUE -- but the async event handler got WLAN_NOTIFICATION = FAILURE
                                                // restore the state -- on the service using a WCP command

                                                if (target_is_open)
                                                {
                                                    // forcing the Win32 WlanConnect to issue an UX, and that failed, we have a conclusive failure -- from openconnect ux
                                                    // ... the "Cancel" is an indication that the user doesn't not want to CONNECT to that network
                                                    forceWCP = false;
                                                }
                                                else
                                                {
                                                    // the service will issue a WCP to allow connect to continue background
                                                    forceWCP = true;
                                                }

                                                // With ret false the bssid check is skipped, and
                                                // additionaError takes the last notification reason
                                                // code.
                                                ret = false;

                                                DEBUG.DEBUG_OUT(10, string.Format("APS[{0}].ConnectNow - Finished and HasLastConnectFailed() = true,... forcing pipe [forceWCP={1}][ret={2}]" + "\n", _index, forceWCP, ret));
                                                break;
                                            }
                                            else
                                            {
                                                DEBUG.DEBUG_OUT(10, string.Format("APS[{0}].ConnectNow - Finished and HasLastConnectFailed() = false" + "\n", _index));
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            DEBUG.DEBUG_OUT(10, string.Format("APS[{0}].ConnectNow - sleeping ... wait_loops={1}, target={2},{3}" + "\n", _index, maxloops, bssid, ssid));
                                            System.Threading.Thread.Sleep(1000);
                                        }
                                    }

                                    // we know that Connect() returns before the connection is established
                                    // we need to determine when it finishes, and if it was success or failure
                                    // if a success, make sure that the current [bssid,ssid] == the target [bssid, ssid]

                                    if (ret)
                                    {
                                        // Success is judged by the bssid alone; the ssid is not
                                        // compared.
                                        string curr_bssid_2 = MAIN._wlanClient.GetCurrentConnectionBssidString(MAIN.SelectedGuidAsGuid);

                                        if (curr_bssid_2 == bssid)
                                        {
                                            // The result is remembered so CurrentConnectStatus
                                            // reports "connected" while the adapter stays on this
                                            // target.
                                            SetConnectNowStatus("connected", ssid, bssid);
                                            DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - WifiConnect Succeeded, curr=[{3}], calling SetConnectNowStatus" + "\n", _index, ssid, bssid, curr_bssid_2));
                                        }
                                        else
                                        {
                                            // Connect returned TRUE -- but the async event handler got WLAN_NOTIFICATION != FAILURE
                                            // which includes the case "Discconnected received, which will happen in the normal case"
                                            // if curr_bssid != target_bssid,
                                            // this is the case where an open connect dialog timer expires and a diconnected notification is received (and the Cancel button was not clicked)

                                            if (MAIN._wlanClient.HasLastConnectFailed())
                                            {
                                                // Connect returned TRUE -- but the async event handler got WLAN_NOTIFICATION = FAILURE
                                                // restore the state -- on the service using a WCP command

                                                if (target_is_open)
                                                {
                                                    // forcing the Win32 WlanConnect to issue an UX, and that failed, we have a conclusive failure -- from openconnect ux
                                                    // ... the "Cancel" is an indication that the user doesn't not want to CONNECT to that network
                                                    forceWCP = false;
                                                }
                                                else
                                                {
                                                    // the service will issue a WCP to allow connect to continue background
                                                    forceWCP = true;
                                                }

                                                ret = false;

                                                DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - WifiConnect FAILED, target ssid={3} [{4}] [forceWCP={5}][ret={6}]" + "\n", _index, ssid, bssid, ssid, bssid, forceWCP, ret));

                                                additionaError = (int)MAIN._wlanClient.GetLastNotificationReasonCode();
                                                // A reason code of 0 is replaced, so a false result
                                                // never comes with additionaError 0 from here.
                                                // 1000001 marks a failure with no reason code.
                                                // 1000000, set below, marks a finish on another
                                                // bssid without a failure.
                                                if (additionaError == 0)
                                                {
                                                    // in this branch, ret will be false
                                                    // this is to ensure that the caller getting "additionalError" and ret, will have
                                                    // the correct interpretation of what happened
                                                    additionaError = 1000001;   // WCP-new-profile, open-connect,...
                                                }
                                            }
                                            else
                                            {
                                                // Connect returned TRUE -- but the async event handler got WLAN_NOTIFICATION != FAILURE
                                                // which includes the case "Discconnected received, which will happen in the normal case"
                                                // if curr_bssid != target_bssid,
                                                // this is the case where an open connect dialog timer expires and a diconnected notification is received (and the Cancel button was not clicked)

                                                forceWCP = false;   // rejected due to timeout
                                                ret = false;    // tell caller that the connect operation failed ...

                                                DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - WifiConnect finished, target ssid={3}, MISMATCH: {4} != curr [{5}][forceWCP={6}][ret={7}]" + "\n", _index, ssid, bssid, ssid, bssid, curr_bssid_2, forceWCP, ret));
                                                
                                                additionaError = 1000000;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - WifiConnect Failed, WlanReason=[{3}]" + "\n", _index, ssid, bssid, MAIN._wlanClient.GetLastNotificationReasonCode()));
                                        // For a failure seen in the loop, this is the last
                                        // notification reason code, which can be 0.
                                        additionaError = (int)MAIN._wlanClient.GetLastNotificationReasonCode();
                                    }

                                    DEBUG.DEBUG_OUT(10, string.Format("APS[{0}].ConnectNow - returning {1}" + "\n", _index, ret));

                                    return ret;
                                }
                                catch (System.Exception ex)
                                {
                                    // The HResult goes to the caller. forceWCP keeps whatever was
                                    // set before the throw, and false is returned after the catch.
                                    additionaError = ex.HResult;
                                    DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - WifiConnect EXCEPTION -- {3}, hr=0x{4:x8} ...[forceWCP={5}] will return false..." + "\n", _index, ssid, bssid, ex.Message, ex.HResult, forceWCP));
                                }
                            }
                            else
                            {
                                DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - profileName is empty - return false" + "\n", _index, ssid, bssid));
                            }
                        }
                        else
                        {
                            DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] -_dictionaryGuid2dictionarySSID2ProfileName does not contain ssid - return false" + "\n", _index, ssid, bssid));
                        }
                    }
                    else
                    {
                        DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] -_dictionaryGuid2dictionarySSID2ProfileName[{3}] is NULL - return false" + "\n", _index, ssid, bssid, MAIN.SelectedGuidAsGuid.ToString()));
                    }
                }
                else
                {
                    DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectNow - [{1}] [{2}] - wlanClient is NULL - return false" + "\n", _index, ssid, bssid));
                }
            }

            // here, return false to use normal Pipe Operation to operate MITARIX++ on the user's behalf

            return false;
        }

        /// <summary>
        /// ConnectNow is tried first. On false or an exception the pipe is used, passing on
        /// forceWCP and additionalError. A pipe result of 0 gives true, a negative one throws, and
        /// a positive one gives false.
        /// </summary>
        public bool ConnectAP(string ssid, string bssid, string profile_xml, bool save_profile)
        {
            bool forceWCP = false;   /* this is when the APS.ConnectAP() call cannot be handled on vwifi.client, but must be issued on the */
                                     /* vwifi.service, when called from GT_7 Framework or another application direct to the interface */
                                     /* it signals that the WLanAPI based connect failed, and we need to inform MITARIX++ MAIN service that */
                                     /* it must restore the system to the state it had before this was asynchronously called */
            int additionalError = 0;

            try
            {
                // An exception is logged and treated as false. forceWCP and additionalError keep
                // what ConnectNow wrote before the throw, since out arguments write straight into
                // these locals.
                if (ConnectNow(ssid, bssid, profile_xml, save_profile, out forceWCP, out additionalError) == true)
                {
                    return true;    // connect operation is in progress
                }
            }
            catch (Exception ex)
            {
                DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectAP - ConnectNow EXCEPTION - {1} - {2} [proceed to pipe command]\n", _index, ssid, ex.Message));
            }

            int err = PIPE_HELPER.ConnectToAP(_index, _guid,
                ssid, bssid,
                profile_xml, save_profile,
                forceWCP, additionalError);

            if (err == 0)
            {
                return true;
            }

            if (err < 0)
            {
                throw new System.Exception("E/S Service Failure");
            }

            return false;
        }

        /// <summary>
        /// Connect to BSSID - or send a reason
        /// </summary>
        /// <param name="ssid"></param>
        /// <param name="profile_xml"></param>
        /// <returns></returns>
        public bool ConnectAP(ref string reason, string ssid, string bssid, string profile_xml, bool save_profile)
        {
            // The flow is the same as the other ConnectAP, with reason set for the caller: "none"
            // on success, "service error" before the throw, and otherwise a value mapped from the
            // pipe code.
            bool forceWCP = false;   /* this is when the APS.ConnectAP() call cannot be handled on vwifi.client, but must be issued on the */
                                     /* vwifi.service, when called from GT_7 Framework or another application direct to the interface */
                                     /* it signals that the WLanAPI based connect failed, and we need to inform MITARIX++ MAIN service that */
                                     /* it must restore the system to the state it had before this was asynchronously called */
            int additionalError = 0;

            reason = "none";

            try
            {
                if (ConnectNow(ssid, bssid, profile_xml, save_profile, out forceWCP, out additionalError) == true)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                DEBUG.DEBUG_OUT(200, string.Format("APS[{0}].ConnectAP[r] - ConnectNow EXCEPTION - {1} - {2} [proceed to pipe command]\n", _index, ssid, ex.Message));
            }

            int err = PIPE_HELPER.ConnectToAP(_index, _guid,
                ssid, bssid,
                profile_xml, save_profile,
                forceWCP, additionalError);

            if (err == 0)
            {
                return true;
            }

            if (err < 0)
            {
                // reason is set before the throw, so a caller that catches the exception still
                // sees it through the ref.
                reason = "service error";
                throw new System.Exception("E/S Service Failure");
            }

            // unknown error
            switch (err)
            {
                // 1 and any other code not listed give "unknown".
                case 2: reason = "vpn"; break;
                case 3: reason = "radio disabled"; break;
                case 4: reason = "airplane mode"; break;
                case 5: reason = "adapter disabled"; break;
                default: reason = "unknown"; break;
            }

            return false;
        }

    }
}
