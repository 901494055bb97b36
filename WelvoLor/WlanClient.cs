/*
 * Wraps one native Wi-Fi API client handle. The constructor opens the handle and registers for
 * notifications; the class then reads the current BSSID, starts connections and enumerates saved
 * profiles. A connection runs in two halves: the private WifiConnect resets the _LastWlan* fields
 * and calls WlanConnect, and WlanNotificationCallback later sets those same fields from ACM
 * notifications. Callers read the result through the HasLastConnect* accessors and
 * GetLastNotificationReasonCode. Profile enumeration fetches each profile's XML, extracts the SSID
 * name and records SSID-to-profile-name pairs per interface in a static map shared by every
 * instance. Shutdown unregisters and closes the handle, and it runs on constructor failure,
 * Dispose or finalization.
 */
using System;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Xml;
using System.Runtime.Remoting.Lifetime;
using System.Security.Policy;
using System.Linq.Expressions;

namespace WelvoLor
{
    /// <summary>
    /// Dispose is implemented explicitly, so callers must go through IDisposable (for example a
    /// using block) to release the handle early; otherwise the finalizer releases it.
    /// </summary>
    internal class WlanClient : IDisposable
    {
        /// <summary>
        /// IntPtr.Zero means the handle is not open or was already shut down.
        /// GetCurrentConnectionBssidString and the public WifiConnect overloads test for it before
        /// any native call.
        /// </summary>
        private IntPtr _WlanClientHandle;
        private uint _WlanClientVersion;
        /// <summary>
        /// Keeps the delegate passed to WlanRegisterNotification reachable from managed code. A
        /// delegate referenced only by native code could be garbage collected while the API still
        /// calls it.
        /// </summary>
        private readonly NativeWifi.WLAN_NOTIFICATION_CALLBACK _WlanNotificationCallback;
        /// <summary>
        /// Caps how many interfaces the static SSID map may hold. An interface seen after the cap
        /// is reached gets no inner map, so its SSIDs are never recorded.
        /// </summary>
        private readonly int MAX_INTERFACE_GUIDS = 100;
        /// <summary>
        /// Caps the entries in one interface's SSID map. Once the map holds 200 entries, later
        /// SSIDs from the same refresh are logged and skipped, even ones that would only overwrite
        /// an existing key.
        /// </summary>
        private readonly int MAX_PROFILES_PER_GUID = 200;

        //[Guid: InterfaceGuid, Key2: [string: SSID], Value: [string: ProfileName] ]]
        internal static Dictionary<Guid, Dictionary<string, string>> _dictionaryGuid2dictionarySSID2ProfileName = new Dictionary<Guid, Dictionary<string, string>>();

        /// <summary>
        /// These progress fields are shared by two paths. The private WifiConnect resets them for
        /// each attempt, and WlanNotificationCallback sets them when the outcome is reported.
        /// </summary>
        private bool _LastWlanConnectStarted = false;
        private bool _LastWlanConnectFinished = false;
        private bool _LastWlanConnectFailed = false;
        /// <summary>
        /// Holds 0 after a reset, the reason code from an attempt_fail notification, or
        /// UInt32.MaxValue when WlanConnect itself returned an error.
        /// </summary>
        private uint _LastWlanNotificationReasonCode;

        public WlanClient()
        {
            try
            {
                // Only an exception from these calls reaches the catch below; their return codes
                // are not examined here.
                NativeWifi.WlanOpenHandle(2u, IntPtr.Zero, out _WlanClientVersion, out _WlanClientHandle);

                _WlanNotificationCallback = new NativeWifi.WLAN_NOTIFICATION_CALLBACK(WlanNotificationCallback);
                NativeWifi.WLAN_NOTIFICATION_SOURCE prevNotificationSource;
                // Subscribes to every notification source, and WlanNotificationCallback itself
                // filters down to ACM events. The true argument asks the API to ignore a duplicate
                // registration.
                NativeWifi.WlanRegisterNotification(_WlanClientHandle, NativeWifi.WLAN_NOTIFICATION_SOURCE.WLAN_NOTIFICATION_SOURCE_ALL, true, _WlanNotificationCallback, IntPtr.Zero, IntPtr.Zero, out prevNotificationSource);
            }
            catch
            {
                // Unregisters and closes a handle that was opened before the failure, which leaves
                // the field at IntPtr.Zero.
                Shutdown();
            }
        }

        /// <summary>
        /// Fallback for instances that are never disposed.
        /// </summary>
        ~WlanClient()
        {
            Shutdown();
        }

        /// <summary>
        /// Unregisters notifications first (source NONE with a null callback) and only then closes
        /// the handle. Zeroing the field afterwards makes any later call a no-op, so Dispose
        /// followed by finalization cannot close the handle twice.
        /// </summary>
        private void Shutdown()
        {
            if (_WlanClientHandle != IntPtr.Zero)
            {
                NativeWifi.WLAN_NOTIFICATION_SOURCE prevNotificationSource;
                NativeWifi.WlanRegisterNotification(_WlanClientHandle, NativeWifi.WLAN_NOTIFICATION_SOURCE.WLAN_NOTIFICATION_SOURCE_NONE, true, null, IntPtr.Zero, IntPtr.Zero, out prevNotificationSource);
                NativeWifi.WlanCloseHandle(_WlanClientHandle, IntPtr.Zero);
                _WlanClientHandle = IntPtr.Zero;
            }
        }

        void IDisposable.Dispose()
        {
            // Finalization is suppressed because the Shutdown below already releases everything
            // the finalizer would.
            GC.SuppressFinalize(this);
            Shutdown();
        }

        /// <summary>
        /// Returns the BSSID of the current association as six lowercase hex pairs joined by
        /// hyphens. For example, bytes 0x00,0x1A,0x2B,0x3C,0x4D,0x5E give "00-1a-2b-3c-4d-5e". The
        /// result is an empty string when the interface is not connected, when no data comes back,
        /// or when an exception occurs; exceptions are logged and not rethrown.
        /// </summary>
        public string GetCurrentConnectionBssidString(Guid interfaceGuid)
        {
            string result = "";

            try
            {

                if (_WlanClientHandle == IntPtr.Zero)
                {
                    throw new Exception("No Wlan API handle");
                }

                if (interfaceGuid == Guid.Empty)
                {
                    throw new Exception("no interfaceGuid");
                }

                UInt32 dataSize = 0;
                IntPtr dataPtr = IntPtr.Zero;
                NativeWifi.WLAN_OPCODE_VALUE_TYPE wlanOpCodeValueType = NativeWifi.WLAN_OPCODE_VALUE_TYPE.wlan_opcode_value_type_invalid;

                UInt32 rc = NativeWifi.WlanQueryInterface(_WlanClientHandle, interfaceGuid, NativeWifi.WLAN_INTF_OPCODE.wlan_intf_opcode_current_connection, IntPtr.Zero, out dataSize, ref dataPtr, out wlanOpCodeValueType);
                // A nonzero return code is only logged. Whether anything is read then depends
                // solely on whether dataPtr was filled.
                if (rc != 0)
                {
                    DEBUG.DEBUG_OUT(200, "WlanClient.GetCurrentConnectionBssidString: failed \n");
                }

                if (dataPtr != IntPtr.Zero)
                {
                    NativeWifi.WLAN_CONNECTION_ATTRIBUTES connAttr = (NativeWifi.WLAN_CONNECTION_ATTRIBUTES)Marshal.PtrToStructure(dataPtr, typeof(NativeWifi.WLAN_CONNECTION_ATTRIBUTES));

                    // Any state other than connected leaves result as the empty string.
                    if (connAttr.isState == NativeWifi.WLAN_INTERFACE_STATE.wlan_interface_state_connected)
                    {
                        result = string.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}", connAttr.wlanAssociationAttributes.dot11Bssid.one, connAttr.wlanAssociationAttributes.dot11Bssid.two, connAttr.wlanAssociationAttributes.dot11Bssid.three, connAttr.wlanAssociationAttributes.dot11Bssid.four, connAttr.wlanAssociationAttributes.dot11Bssid.five, connAttr.wlanAssociationAttributes.dot11Bssid.six);
                        result = result.ToLower();
                        DEBUG.DEBUG_OUT(200, string.Format("WlanClient.GetCurrentConnectionBssidString:[isState {0}] result={1} \n", connAttr.isState, result));
                    }
                    else
                    {
                        DEBUG.DEBUG_OUT(200, string.Format("WlanClient.GetCurrentConnectionBssidString:[isState {0} is not connected] result={1} \n", connAttr.isState, result));
                    }
                    // This buffer was allocated by WlanQueryInterface, so it is released through
                    // WlanFreeMemory rather than Marshal.
                    NativeWifi.WlanFreeMemory(dataPtr);
                    dataPtr = IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                DEBUG.DEBUG_OUT(200, "WlanClient.GetCurrentConnectionBssidString: EXCEPTION " + ex.Message + " \n");
            }

            return result;
        }

        /// <summary>
        /// Starts a connection and restricts it to the given BSSIDs when they are supplied. Two
        /// non-empty strings build a two-entry desired list; only bssid_str builds a one-entry
        /// list. Any other combination sends no list, including a lone bssid2_str. BSSIDs are
        /// upper-cased and parsed with PhysicalAddress.Parse, and a parse failure propagates before
        /// any unmanaged memory is allocated. A normal return means only that the request was
        /// accepted; the outcome appears later through HasLastConnect*.
        /// </summary>
        public void WifiConnect(Guid interfaceGuid, NativeWifi.WLAN_CONNECTION_MODE connectionMode, NativeWifi.DOT11_BSS_TYPE bssType, string bssid_str, string bssid2_str, string profile)
        {
            if (_WlanClientHandle == IntPtr.Zero)
            {
                throw new Exception("No Wlan API handle");
            }

            if (interfaceGuid == Guid.Empty)
            {
                throw new Exception("no interfaceGuid");
            }

            if ((bssid_str != null) && (bssid_str.Length > 0) && (bssid2_str != null) && (bssid2_str.Length > 0))
            {

                NativeWifi.DOT11_BSSID_LIST_2_ENTRY dot11BssidList_2_entry = new NativeWifi.DOT11_BSSID_LIST_2_ENTRY();
                // The header describes the list to the native API. Size must be the marshalled
                // size of this exact two-entry struct, and both entry counts must equal the number
                // of BSSIDs filled in below.
                dot11BssidList_2_entry.Header.Type = 128;
                dot11BssidList_2_entry.Header.Revision = 1;
                dot11BssidList_2_entry.Header.Size = (ushort)Marshal.SizeOf(typeof(NativeWifi.DOT11_BSSID_LIST_2_ENTRY));
                dot11BssidList_2_entry.uNumOfEntries = 2;
                dot11BssidList_2_entry.uTotalNumOfEntries = 2;
                try
                {

                    // The address bytes are indexed 0 through 5, so a parsed address shorter than
                    // six bytes throws IndexOutOfRangeException, which propagates to the caller.
                    System.Net.NetworkInformation.PhysicalAddress p0 = System.Net.NetworkInformation.PhysicalAddress.Parse(bssid_str.ToUpper());
                    dot11BssidList_2_entry.bssid_0.one = p0.GetAddressBytes()[0];
                    dot11BssidList_2_entry.bssid_0.two = p0.GetAddressBytes()[1];
                    dot11BssidList_2_entry.bssid_0.three = p0.GetAddressBytes()[2];
                    dot11BssidList_2_entry.bssid_0.four = p0.GetAddressBytes()[3];
                    dot11BssidList_2_entry.bssid_0.five = p0.GetAddressBytes()[4];
                    dot11BssidList_2_entry.bssid_0.six = p0.GetAddressBytes()[5];
                    DEBUG.DEBUG_OUT(200, string.Format("WlanClient.WifiConnect - desiredBssidList[bssid_0]: {0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}\n", dot11BssidList_2_entry.bssid_0.one, dot11BssidList_2_entry.bssid_0.two, dot11BssidList_2_entry.bssid_0.three, dot11BssidList_2_entry.bssid_0.four, dot11BssidList_2_entry.bssid_0.five, dot11BssidList_2_entry.bssid_0.six));
                }
                catch (Exception ex_in)
                {
                    throw;
                }

                try
                {
                    System.Net.NetworkInformation.PhysicalAddress p1 = System.Net.NetworkInformation.PhysicalAddress.Parse(bssid2_str.ToUpper());
                    dot11BssidList_2_entry.bssid_1.one = p1.GetAddressBytes()[0];
                    dot11BssidList_2_entry.bssid_1.two = p1.GetAddressBytes()[1];
                    dot11BssidList_2_entry.bssid_1.three = p1.GetAddressBytes()[2];
                    dot11BssidList_2_entry.bssid_1.four = p1.GetAddressBytes()[3];
                    dot11BssidList_2_entry.bssid_1.five = p1.GetAddressBytes()[4];
                    dot11BssidList_2_entry.bssid_1.six = p1.GetAddressBytes()[5];
                    DEBUG.DEBUG_OUT(200, string.Format("WlanClient.WifiConnect - desiredBssidList[bssid_1]: {0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}\n", dot11BssidList_2_entry.bssid_1.one, dot11BssidList_2_entry.bssid_1.two, dot11BssidList_2_entry.bssid_1.three, dot11BssidList_2_entry.bssid_1.four, dot11BssidList_2_entry.bssid_1.five, dot11BssidList_2_entry.bssid_1.six));
                }
                catch (Exception ex_in)
                {
                    throw;
                }

                // The struct is copied into unmanaged memory because the connection parameters
                // carry the list as a raw pointer. The finally below frees it after WlanConnect
                // returns or throws.
                IntPtr pDesiredBssidList_IntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dot11BssidList_2_entry));
                Marshal.StructureToPtr(dot11BssidList_2_entry, pDesiredBssidList_IntPtr, false);

                NativeWifi.WLAN_CONNECTION_PARAMETERS wlAN_CONNECTION_PARAMETERS = new NativeWifi.WLAN_CONNECTION_PARAMETERS();
                wlAN_CONNECTION_PARAMETERS.wlanConnectionMode = connectionMode;
                wlAN_CONNECTION_PARAMETERS.strProfile = profile;
                wlAN_CONNECTION_PARAMETERS.dot11BssType = bssType;
                wlAN_CONNECTION_PARAMETERS.pDesiredBssidList_IntPtr = pDesiredBssidList_IntPtr;
                wlAN_CONNECTION_PARAMETERS.dwFlags = 0;

                try
                {
                    DEBUG.DEBUG_OUT(200, string.Format("WlanClient.WifiConnect - [2 bssids] desiredBssidList_IntPtr: {0}\n", wlAN_CONNECTION_PARAMETERS.pDesiredBssidList_IntPtr));
                    // Delegates to the private overload, which resets the progress fields and
                    // makes the native call.
                    this.WifiConnect(interfaceGuid, wlAN_CONNECTION_PARAMETERS);
                }
                catch (Exception EX2_in)
                {
                    throw;
                }
                finally
                {
                    Marshal.FreeHGlobal(pDesiredBssidList_IntPtr);
                }
            }
            else if ((bssid_str != null) && (bssid_str.Length > 0))
            {
                // Same layout as the two-entry case but with one BSSID. Size and both counts
                // describe the one-entry struct.
                NativeWifi.DOT11_BSSID_LIST_1_ENTRY dot11BssidList_1_entry = new NativeWifi.DOT11_BSSID_LIST_1_ENTRY();
                dot11BssidList_1_entry.Header.Type = 128;
                dot11BssidList_1_entry.Header.Revision = 1;
                dot11BssidList_1_entry.Header.Size = (ushort)Marshal.SizeOf(typeof(NativeWifi.DOT11_BSSID_LIST_1_ENTRY));
                dot11BssidList_1_entry.uNumOfEntries = 1;
                dot11BssidList_1_entry.uTotalNumOfEntries = 1;
                try
                {
                    System.Net.NetworkInformation.PhysicalAddress p0 = System.Net.NetworkInformation.PhysicalAddress.Parse(bssid_str.ToUpper());
                    dot11BssidList_1_entry.bssid_0.one = p0.GetAddressBytes()[0];
                    dot11BssidList_1_entry.bssid_0.two = p0.GetAddressBytes()[1];
                    dot11BssidList_1_entry.bssid_0.three = p0.GetAddressBytes()[2];
                    dot11BssidList_1_entry.bssid_0.four = p0.GetAddressBytes()[3];
                    dot11BssidList_1_entry.bssid_0.five = p0.GetAddressBytes()[4];
                    dot11BssidList_1_entry.bssid_0.six = p0.GetAddressBytes()[5];
                    DEBUG.DEBUG_OUT(200, string.Format("WlanClient.WifiConnect - desiredBssidList [bssid_0]: {0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}\n", dot11BssidList_1_entry.bssid_0.one, dot11BssidList_1_entry.bssid_0.two, dot11BssidList_1_entry.bssid_0.three, dot11BssidList_1_entry.bssid_0.four, dot11BssidList_1_entry.bssid_0.five, dot11BssidList_1_entry.bssid_0.six));
                }
                catch (Exception ex_in)
                {
                    throw;
                }

                // Freed in the finally below, whether the connect call succeeds or throws.
                IntPtr pDesiredBssidList_IntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(dot11BssidList_1_entry));
                Marshal.StructureToPtr(dot11BssidList_1_entry, pDesiredBssidList_IntPtr, false);

                NativeWifi.WLAN_CONNECTION_PARAMETERS wlAN_CONNECTION_PARAMETERS = new NativeWifi.WLAN_CONNECTION_PARAMETERS();
                wlAN_CONNECTION_PARAMETERS.wlanConnectionMode = connectionMode;
                wlAN_CONNECTION_PARAMETERS.strProfile = profile;
                wlAN_CONNECTION_PARAMETERS.dot11BssType = bssType;
                wlAN_CONNECTION_PARAMETERS.pDesiredBssidList_IntPtr = pDesiredBssidList_IntPtr;
                wlAN_CONNECTION_PARAMETERS.dwFlags = 0;

                try
                {
                    DEBUG.DEBUG_OUT(200, string.Format("WlanClient.WifiConnect - [1 bssid] desiredBssidList_IntPtr: {0}\n", wlAN_CONNECTION_PARAMETERS.pDesiredBssidList_IntPtr));
                    this.WifiConnect(interfaceGuid, wlAN_CONNECTION_PARAMETERS);
                }
                catch (Exception EX2_in)
                {
                    throw;
                }
                finally
                {
                    Marshal.FreeHGlobal(pDesiredBssidList_IntPtr);
                }
            }
            else
            {
                // No BSSID restriction is passed: the desired-list pointer is IntPtr.Zero, and
                // nothing is allocated, so there is nothing to free.
                NativeWifi.WLAN_CONNECTION_PARAMETERS wlAN_CONNECTION_PARAMETERS = new NativeWifi.WLAN_CONNECTION_PARAMETERS();
                wlAN_CONNECTION_PARAMETERS.wlanConnectionMode = connectionMode;
                wlAN_CONNECTION_PARAMETERS.strProfile = profile;
                wlAN_CONNECTION_PARAMETERS.dot11BssType = bssType;
                wlAN_CONNECTION_PARAMETERS.pDesiredBssidList_IntPtr = IntPtr.Zero;
                wlAN_CONNECTION_PARAMETERS.dwFlags = 0;

                try
                {
                    DEBUG.DEBUG_OUT(200, "WlanClient.WifiConnect - no bssid list\n");
                    this.WifiConnect(interfaceGuid, wlAN_CONNECTION_PARAMETERS);
                }
                catch (Exception EX2_in)
                {
                    throw;
                }
            }
        }

        // for WLAN_CONNECTION_MODE_PROFILE, profile must exist.
        // don't need to specify bssid here,
        // bssType is DOT11_BSS_TYPE_INFRASTRUCTURE or DOT11_BSS_TYPE_INDEPENDENT
        // connectionMode is WLAN_CONNECTION_MODE_PROFILE or WLAN_CONNECTION_MODE_TEMPORARY_PROFILE
        public void WifiConnect(Guid interfaceGuid, NativeWifi.WLAN_CONNECTION_MODE connectionMode, NativeWifi.DOT11_BSS_TYPE bssType, string profile)
        {
            if (_WlanClientHandle == IntPtr.Zero)
            {
                throw new Exception("No Wlan API handle");
            }

            if (interfaceGuid == Guid.Empty)
            {
                throw new Exception("no interfaceGuid");
            }

            // Performs the same handle and GUID checks as the BSSID overload, but the desired-list
            // pointer is never assigned here.
            NativeWifi.WLAN_CONNECTION_PARAMETERS wlAN_CONNECTION_PARAMETERS = new NativeWifi.WLAN_CONNECTION_PARAMETERS();
            wlAN_CONNECTION_PARAMETERS.wlanConnectionMode = connectionMode;
            wlAN_CONNECTION_PARAMETERS.strProfile = profile;
            wlAN_CONNECTION_PARAMETERS.dot11BssType = bssType;
            wlAN_CONNECTION_PARAMETERS.dwFlags = 0;
            try
            {
                this.WifiConnect(interfaceGuid, wlAN_CONNECTION_PARAMETERS);
            }
            catch (Exception EX2_in)
            {
                throw;
            }
        }

        /// <summary>
        /// These accessors expose the state written by the private WifiConnect and by
        /// WlanNotificationCallback, so their values change as notifications arrive after a connect
        /// request.
        /// </summary>
        public bool HasLastConnectStarted()
        {
            return _LastWlanConnectStarted;
        }

        public bool HasLastConnectFinished()
        {
            return _LastWlanConnectFinished;
        }

        public bool HasLastConnectFailed()
        {
            return _LastWlanConnectFailed;
        }

        public uint GetLastNotificationReasonCode()
        {
            return _LastWlanNotificationReasonCode;
        }

        /// <summary>
        /// Clears all four progress fields before calling WlanConnect so values from an earlier
        /// attempt do not linger. A nonzero return marks the attempt finished and failed with
        /// reason UInt32.MaxValue, then throws with the code in the message. A zero return leaves
        /// Finished and Failed false until the callback updates them.
        /// </summary>
        private void WifiConnect(Guid interfaceGuid, NativeWifi.WLAN_CONNECTION_PARAMETERS connParams)
        {
            try
            {
                _LastWlanConnectStarted = true;
                _LastWlanConnectFinished = false;
                _LastWlanConnectFailed = false;
                _LastWlanNotificationReasonCode = 0;

                int rc = NativeWifi.WlanConnect(_WlanClientHandle, interfaceGuid, ref connParams, IntPtr.Zero);

                if (rc != 0)
                {
                    _LastWlanConnectFinished = true;
                    _LastWlanConnectFailed = true;
                    _LastWlanNotificationReasonCode = UInt32.MaxValue;
                    throw new Exception(string.Format("WlanConnect failed {0}", rc));
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        // returns true if target_ssid is found
        public bool RefreshProfilesForInterface(Guid interfaceGuid, string target_ssid = null)
        {
            bool found_target = false;

            // The returned array is discarded. The call runs for its side effect of rebuilding
            // this interface's entry in the static SSID map and for the found flag. With a null
            // target_ssid the result is always false.
            NativeWifi.WLAN_PROFILE_INFO_AND_SSID[] profilesAndSSIDs = GetAllWifiProfilesWithSSID(interfaceGuid, target_ssid, ref found_target);
            return found_target;
        }

        // sets found_target if target_ssid non-null, and found that target_ssid.
        private NativeWifi.WLAN_PROFILE_INFO_AND_SSID[] GetAllWifiProfilesWithSSID(Guid interfaceGuid, string target_ssid, ref bool found_target)
        {
            // Returns one entry per saved profile, in list order. Each entry holds the profile
            // info and its XML (empty if the XML could not be read); SSID_str is set only when the
            // XML has an SSID name node. Returns null when WlanGetProfileList fails or reports no
            // items. If an exception interrupts the loop, it is logged and the partly filled array
            // is returned. The native list is freed in the finally block whenever the pointer is
            // non-zero.
            IntPtr ppProfileList = IntPtr.Zero;
            NativeWifi.WLAN_PROFILE_INFO_AND_SSID[] profilesAndSSIDs = null;

            try
            {
                int rc = NativeWifi.WlanGetProfileList(_WlanClientHandle, interfaceGuid, IntPtr.Zero, out ppProfileList);
                if (rc != 0)
                {
                    DEBUG.DEBUG_OUT(200, string.Format("WlanClient.GetAllWifiProfilesWithSSID - Error rc {0}\n", rc));
                }
                else
                {
                    NativeWifi.WLAN_PROFILE_INFO_LIST_HEADER profileListHeader = (NativeWifi.WLAN_PROFILE_INFO_LIST_HEADER)Marshal.PtrToStructure(ppProfileList, typeof(NativeWifi.WLAN_PROFILE_INFO_LIST_HEADER));

                    // With zero items, this interface's map is neither created nor cleared, so
                    // entries from an earlier refresh remain.
                    if (profileListHeader.numberOfItems > 0)
                    {
                        // A known interface's map is cleared and rebuilt so that deleted profiles
                        // drop out. A new interface is added only while fewer than
                        // MAX_INTERFACE_GUIDS are stored.
                        if (!_dictionaryGuid2dictionarySSID2ProfileName.ContainsKey(interfaceGuid))
                        {
                            if (_dictionaryGuid2dictionarySSID2ProfileName.Count < MAX_INTERFACE_GUIDS)
                            {
                                _dictionaryGuid2dictionarySSID2ProfileName[interfaceGuid] = new Dictionary<string, string>();
                            }
                            else
                            {
                                DEBUG.DEBUG_OUT(200, string.Format("WlanClient.GetAllWifiProfilesWithSSID - _dictionaryGuid2dictionarySSID2ProfileName.Count=[{0}] exceeds limit {1}\n", _dictionaryGuid2dictionarySSID2ProfileName.Count, MAX_INTERFACE_GUIDS));
                            }
                        }
                        else
                        {
                            _dictionaryGuid2dictionarySSID2ProfileName[interfaceGuid].Clear();
                        }

                        profilesAndSSIDs = new NativeWifi.WLAN_PROFILE_INFO_AND_SSID[profileListHeader.numberOfItems];

                        // Items follow the header back to back. Item i starts at the list address
                        // plus the marshalled header size plus i times the marshalled size of
                        // WLAN_PROFILE_INFO, and the iterator advances by that size after each
                        // item.
                        long ProfileListIterator = ppProfileList.ToInt64() + Marshal.SizeOf(profileListHeader);

                        for (int i = 0; i < profileListHeader.numberOfItems; i++)
                        {
                            NativeWifi.WLAN_PROFILE_INFO wlan_profile_info = (NativeWifi.WLAN_PROFILE_INFO)Marshal.PtrToStructure(new IntPtr(ProfileListIterator), typeof(NativeWifi.WLAN_PROFILE_INFO));
                            NativeWifi.WLAN_PROFILE_INFO_AND_SSID profileAndSSID = new NativeWifi.WLAN_PROFILE_INFO_AND_SSID();
                            profileAndSSID.ProfileInfo = wlan_profile_info;
                            // Makes one WlanGetProfile call per profile. An empty string means the
                            // XML could not be read, and that entry gets no SSID.
                            profileAndSSID.ProfileXML = GetWifiProfileXml(wlan_profile_info.strProfileName, interfaceGuid);

                            if (profileAndSSID.ProfileXML.Length > 0)
                            {
                                try
                                {
                                    XmlDocument doc = new XmlDocument();
                                    // A null resolver stops the parser from fetching external DTDs
                                    // or entities while it loads profile XML.
                                    doc.XmlResolver = null;
                                    doc.LoadXml(profileAndSSID.ProfileXML);
                                    XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                                    // Profile elements sit in this default namespace, and XPath
                                    // 1.0 matches namespaced elements only through a bound prefix,
                                    // so an unprefixed path would find nothing.
                                    ns.AddNamespace("ns1", "http://www.microsoft.com/networking/WLAN/profile/v1");
                                    string xpath = "ns1:WLANProfile/ns1:SSIDConfig/ns1:SSID/ns1:name";
                                    XmlNode node = doc.SelectSingleNode(xpath, ns);
                                    if (node != null)
                                    {
                                        profileAndSSID.SSID_str = node.InnerText;

                                        if (target_ssid != null)
                                        {
                                            // String equality is an exact, case-sensitive ordinal
                                            // comparison with the SSID name text.
                                            if (target_ssid == profileAndSSID.SSID_str)
                                            {
                                                found_target = true;
                                                DEBUG.DEBUG_OUT(200, "WlanClient.GetAllWifiProfilesWithSSID - found target " + target_ssid + "\n");
                                            }
                                        }

                                        // Skipped when the interface cap kept this interface's map
                                        // from being created. Indexer assignment lets a later
                                        // profile with the same SSID replace the earlier one:
                                        // profiles A then B that both name SSID X leave X mapped
                                        // to B.
                                        if (_dictionaryGuid2dictionarySSID2ProfileName.ContainsKey(interfaceGuid))
                                        {
                                            if (_dictionaryGuid2dictionarySSID2ProfileName[interfaceGuid].Count < MAX_PROFILES_PER_GUID)
                                            {
                                                _dictionaryGuid2dictionarySSID2ProfileName[interfaceGuid][node.InnerText] = wlan_profile_info.strProfileName;
                                                DEBUG.DEBUG_OUT(200, "WlanClient.GetAllWifiProfilesWithSSID - ssid=[" + profileAndSSID.SSID_str + "], profile=[" + wlan_profile_info.strProfileName + "], Found xpath '" + xpath + "' \n");
                                            }
                                            else
                                            {
                                                DEBUG.DEBUG_OUT(200, string.Format("WlanClient.GetAllWifiProfilesWithSSID - _dictionaryGuid2dictionarySSID2ProfileName[{0}].Count=[{1}] exceeds limit {2}\n", interfaceGuid.ToString(), _dictionaryGuid2dictionarySSID2ProfileName[interfaceGuid].Count, MAX_PROFILES_PER_GUID));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        DEBUG.DEBUG_OUT(200, "WlanClient.GetAllWifiProfilesWithSSID - profile=[" + wlan_profile_info.strProfileName + "], Error! xpath '" + xpath + "' NOT FOUND\n");
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    // XML errors are caught per profile, so one malformed profile
                                    // does not stop the rest from being read.
                                    DEBUG.DEBUG_OUT(200, "WlanClient.GetAllWifiProfilesWithSSID - profile=[" + wlan_profile_info.strProfileName + "], XML EXCEPTION " + ex2.Message + "\n");
                                }
                            }

                            // The entry is stored even when no SSID was found, so each array index
                            // matches the native list position.
                            profilesAndSSIDs[i] = profileAndSSID;
                            ProfileListIterator += Marshal.SizeOf(wlan_profile_info);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DEBUG.DEBUG_OUT(200, "WlanClient.GetAllWifiProfilesWithSSID - EXCEPTION " + ex.Message + "\n");
            }
            finally
            {
                if (ppProfileList != IntPtr.Zero)
                {
                    NativeWifi.WlanFreeMemory(ppProfileList);
                    ppProfileList = IntPtr.Zero;
                }
            }

            return profilesAndSSIDs;
        }

        /// <summary>
        /// Uses the same list walk as GetAllWifiProfilesWithSSID but fetches no XML and leaves the
        /// static map untouched. Returns profile infos in list order, or null on an API error or an
        /// empty list. The native list is freed in the finally block.
        /// </summary>
        private NativeWifi.WLAN_PROFILE_INFO[] GetAllWifiProfiles(Guid interfaceGuid)
        {
            IntPtr ppProfileList = IntPtr.Zero;
            NativeWifi.WLAN_PROFILE_INFO[] profiles = null;

            try
            {
                int rc = NativeWifi.WlanGetProfileList(_WlanClientHandle, interfaceGuid, IntPtr.Zero, out ppProfileList);
                if (rc != 0)
                {
                    DEBUG.DEBUG_OUT(10, string.Format("GetAllWifiProfiles - Error rc {0}\n", rc));
                }
                else
                {
                    NativeWifi.WLAN_PROFILE_INFO_LIST_HEADER profileListHeader = (NativeWifi.WLAN_PROFILE_INFO_LIST_HEADER)Marshal.PtrToStructure(ppProfileList, typeof(NativeWifi.WLAN_PROFILE_INFO_LIST_HEADER));
                    if (profileListHeader.numberOfItems > 0)
                    {
                        profiles = new NativeWifi.WLAN_PROFILE_INFO[profileListHeader.numberOfItems];
                        long ProfileListIterator = ppProfileList.ToInt64() + Marshal.SizeOf(profileListHeader);
                        for (int i = 0; i < profileListHeader.numberOfItems; i++)
                        {
                            NativeWifi.WLAN_PROFILE_INFO wlan_profile_info = (NativeWifi.WLAN_PROFILE_INFO)Marshal.PtrToStructure(new IntPtr(ProfileListIterator), typeof(NativeWifi.WLAN_PROFILE_INFO));
                            profiles[i] = wlan_profile_info;
                            ProfileListIterator += Marshal.SizeOf(wlan_profile_info);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DEBUG.DEBUG_OUT(10, "GetAllWifiProfiles - EXCEPTION " + ex.Message + "\n");
            }
            finally
            {
                if (ppProfileList != IntPtr.Zero)
                {
                    NativeWifi.WlanFreeMemory(ppProfileList);
                    ppProfileList = IntPtr.Zero;
                }
            }

            return profiles;
        }

        /// <summary>
        /// Returns the profile's XML text, or an empty string on a nonzero return code or an
        /// exception. The return inside try evaluates PtrToStringUni before the finally frees the
        /// native buffer, so the managed copy is made while that memory is still valid.
        /// </summary>
        private string GetWifiProfileXml(string profileName, Guid interfaceGuid)
        {
            IntPtr pwszProfileXml = IntPtr.Zero;
            try
            {
                NativeWifi.WLAN_PROFILE_FLAGS wlanProfileFlags = 0;
                NativeWifi.WLAN_ACCESS_GRANTED_FLAG wlanAccessGrantedFlag;
                int rc = NativeWifi.WlanGetProfile(_WlanClientHandle, interfaceGuid, profileName, IntPtr.Zero, out pwszProfileXml, out wlanProfileFlags, out wlanAccessGrantedFlag);
                if (rc != 0)
                {
                    DEBUG.DEBUG_OUT(10, string.Format("GetWifiProfileXml - Error rc {0}\n", rc));
                }
                else
                {
                    return Marshal.PtrToStringUni(pwszProfileXml);
                }
            }
            catch (Exception ex)
            {
                DEBUG.DEBUG_OUT(10, "GetWifiProfileXml - EXCEPTION " + ex.Message + "\n");
            }
            finally
            {
                if (pwszProfileXml != IntPtr.Zero)
                {
                    NativeWifi.WlanFreeMemory(pwszProfileXml);
                    pwszProfileXml = IntPtr.Zero;
                }
            }

            return "";
        }

        // A notification callback function used to receive WMI notifications from the wireless LAN service. 
        // https://learn.microsoft.com/en-us/windows/win32/api/wlanapi/nc-wlanapi-wlan_notification_callback
        private void WlanNotificationCallback(ref NativeWifi.WLAN_NOTIFICATION_DATA notificationData, IntPtr context)
        {
            DEBUG.DEBUG_OUT(10, string.Format("WlanNotificationCallback: source={0}, code={1}", notificationData.NotificationSource, notificationData.NotificationCode));
            // Only notifications from the ACM source change state; notifications from every other
            // source are just logged.
            if (notificationData.NotificationSource == NativeWifi.WLAN_NOTIFICATION_SOURCE.WLAN_NOTIFICATION_SOURCE_ACM)
            {
                switch (notificationData.NotificationCode)
                {
                    // Sets only Finished, so Finished alone does not indicate success;
                    // HasLastConnectFailed has to be checked as well.
                    case (int)NativeWifi.WLAN_NOTIFICATION_ACM.wlan_notification_acm_connection_complete:
                        _LastWlanConnectFinished = true;
                        DEBUG.DEBUG_OUT(10, "WlanNotificationCallback: _LastWlanConnectFinished = true");
                        break;

                    case (int)NativeWifi.WLAN_NOTIFICATION_ACM.wlan_notification_acm_connection_attempt_fail:
                        try
                        {
                            // pData is read as WLAN_CONNECTION_NOTIFICATION_DATA to obtain the
                            // reason code. If that marshalling throws, the code keeps its previous
                            // value (0 after a reset), but Failed is still set below.
                            NativeWifi.WLAN_CONNECTION_NOTIFICATION_DATA connectionNotificationData = (NativeWifi.WLAN_CONNECTION_NOTIFICATION_DATA)Marshal.PtrToStructure(notificationData.pData, typeof(NativeWifi.WLAN_CONNECTION_NOTIFICATION_DATA));
                            _LastWlanNotificationReasonCode = connectionNotificationData.wlanReasonCode;
                        }
                        catch (Exception ex)
                        {
                            DEBUG.DEBUG_OUT(10, "WlanNotificationCallback: WLAN_CONNECTION_NOTIFICATION_DATA - EXCEPTION " + ex.Message);
                        }
                        _LastWlanConnectFailed = true;
                        DEBUG.DEBUG_OUT(10, string.Format("WlanNotificationCallback: _LastWlanConnectFailed = true, wlanReasonCode={0}", _LastWlanNotificationReasonCode));
                        break;
                    default:
                        break;
                }
            }
        }

    }
}
