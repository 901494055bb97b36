/*
 * Declares managed mirrors of the Windows Native Wifi (wlanapi.dll) structures, enums and
 * functions. A caller first gets a client handle from WlanOpenHandle, passes it to the profile,
 * notification, connect and query calls, and releases it with WlanCloseHandle. WlanGetProfile,
 * WlanGetProfileList and WlanQueryInterface return natively allocated buffers through out
 * pointers. These are read with Marshal methods against the struct layouts here and must be
 * released with WlanFreeMemory. Marshalling matches fields by position, so field order, sizes and
 * CharSet settings must stay in line with the native layouts.
 */
using System;
using System.Runtime.InteropServices;

namespace WelvoLor
{
    internal static class NativeWifi
    {
        /// <summary>
        /// An instance passed to WlanRegisterNotification must stay referenced from managed code
        /// for as long as the registration lasts. Otherwise the garbage collector can collect it
        /// while native code still holds a pointer to its thunk.
        /// </summary>
        public delegate void WLAN_NOTIFICATION_CALLBACK (ref WLAN_NOTIFICATION_DATA notificationData, IntPtr context);
        /// <summary>
        /// This constant and NDIS_OBJECT_TYPE_DEFAULT fill Header.Revision and Header.Type of the
        /// DOT11_BSSID_LIST structs below.
        /// </summary>
        public const byte DOT11_BSSID_LIST_REVISION_1 = 1;
        public const byte NDIS_OBJECT_TYPE_DEFAULT = 128;

        /// <summary>
        /// How NotificationCode is read depends on NotificationSource; for the ACM source it is
        /// compared with WLAN_NOTIFICATION_ACM values. pData points to dwDataSize bytes of native
        /// data, which for those connection codes can be marshalled as
        /// WLAN_CONNECTION_NOTIFICATION_DATA.
        /// </summary>
        public struct WLAN_NOTIFICATION_DATA
        {
            public WLAN_NOTIFICATION_SOURCE NotificationSource;
            public int NotificationCode;
            public Guid InterfaceGuid;
            public int dwDataSize;
            public IntPtr pData;
        }

        /// <summary>
        /// Size is the byte size of the whole list struct it heads. Marshal.SizeOf gives 20 for
        /// DOT11_BSSID_LIST_1_ENTRY (4+4+4+6 = 18, padded to the 4-byte alignment of the uints) and
        /// 24 for DOT11_BSSID_LIST_2_ENTRY.
        /// </summary>
        public struct NDIS_OBJECT_HEADER
        {
            public byte Type;
            public byte Revision;
            public ushort Size;
        };
        /// <summary>
        /// unknown and any share 0, so Enum.ToString on 0 can yield either name. The IHV bounds
        /// need unchecked casts because 0x80000000 exceeds int.MaxValue, which makes IHV_end equal
        /// to -1 as an int.
        /// </summary>
        public enum DOT11_PHY_TYPE : int
        {
            dot11_phy_type_unknown = 0,
            dot11_phy_type_any = 0,
            dot11_phy_type_fhss = 1,
            dot11_phy_type_dsss = 2,
            dot11_phy_type_irbaseband = 3,
            dot11_phy_type_ofdm = 4,
            dot11_phy_type_hrdsss = 5,
            dot11_phy_type_erp = 6,
            dot11_phy_type_ht = 7,
            dot11_phy_type_vht = 8,
            dot11_phy_type_dmg = 9,
            dot11_phy_type_he = 10,
            dot11_phy_type_IHV_start = unchecked((int)0x80000000),
            dot11_phy_type_IHV_end = unchecked((int)0xffffffff)
        }
        public enum DOT11_BSS_TYPE : int
        {
            dot11_BSS_type_infrastructure = 1,
            dot11_BSS_type_independent = 2,
            dot11_BSS_type_any = 3
        }
        /// <summary>
        /// Not a [Flags] enum despite the hex values. WPA_USE_GROUP and RSN_USE_GROUP share 0x100,
        /// so a value read back can't tell them apart.
        /// </summary>
        public enum DOT11_CIPHER_ALGORITHM : int
        {
            DOT11_CIPHER_ALGO_NONE = 0x00,
            DOT11_CIPHER_ALGO_WEP40 = 0x01,
            DOT11_CIPHER_ALGO_TKIP = 0x02,
            DOT11_CIPHER_ALGO_CCMP = 0x04,
            DOT11_CIPHER_ALGO_WEP104 = 0x05,
            DOT11_CIPHER_ALGO_BIP = 0x06,
            DOT11_CIPHER_ALGO_GCMP = 0x08,
            DOT11_CIPHER_ALGO_WPA_USE_GROUP = 0x100,
            DOT11_CIPHER_ALGO_RSN_USE_GROUP = 0x100,
            DOT11_CIPHER_ALGO_WEP = 0x101,
            DOT11_CIPHER_ALGO_IHV_START = unchecked((int)0x80000000),
            DOT11_CIPHER_ALGO_IHV_END = unchecked((int)0xffffffff)
        }
        public enum DOT11_AUTH_ALGORITHM : int
        {
            DOT11_AUTH_ALGO_80211_OPEN = 1,
            DOT11_AUTH_ALGO_80211_SHARED_KEY = 2,
            DOT11_AUTH_ALGO_WPA = 3,
            DOT11_AUTH_ALGO_WPA_PSK = 4,
            DOT11_AUTH_ALGO_WPA_NONE = 5,
            DOT11_AUTH_ALGO_RSNA = 6,
            DOT11_AUTH_ALGO_RSNA_PSK = 7,
            DOT11_AUTH_ALGO_WPA3 = 8,
            DOT11_AUTH_ALGO_WPA3_SAE = 9,
            DOT11_AUTH_ALGO_IHV_START = unchecked((int)0x80000000),
            DOT11_AUTH_ALGO_IHV_END = unchecked((int)0xffffffff)
        }


        /// <summary>
        /// MarshalAs Bool makes each flag a 4-byte Win32 BOOL, which keeps the two algorithm fields
        /// at their native offsets.
        /// </summary>
        public struct WLAN_SECURITY_ATTRIBUTES
        {
            [MarshalAs(UnmanagedType.Bool)]
            public bool bSecurityEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bOneXEnabled;

            public DOT11_AUTH_ALGORITHM dot11AuthAlgorithm;
            public DOT11_CIPHER_ALGORITHM dot11CipherAlgorithm;
        }

        /// <summary>
        /// ALL is 0xFFFF, whose bits include every other source listed here, DEVICE_SERVICE (0x800)
        /// among them.
        /// </summary>
        [Flags]
        public enum WLAN_NOTIFICATION_SOURCE : int
        {
            WLAN_NOTIFICATION_SOURCE_NONE = 0,
            WLAN_NOTIFICATION_SOURCE_ALL = 0X0000FFFF,
            WLAN_NOTIFICATION_SOURCE_ACM = 0X00000008,
            WLAN_NOTIFICATION_SOURCE_MSM = 0X00000010,
            WLAN_NOTIFICATION_SOURCE_SECURITY = 0X00000020,
            WLAN_NOTIFICATION_SOURCE_IHV = 0X00000040,
            WLAN_NOTIFICATION_SOURCE_HNWK = 0X00000080,
            WLAN_NOTIFICATION_SOURCE_ONEX = 0X00000004,
            WLAN_NOTIFICATION_SOURCE_DEVICE_SERVICE = 0X00000800
        }

        /// <summary>
        /// Only the two codes for the end of a connection attempt are declared; other ACM codes
        /// arrive as plain ints in NotificationCode.
        /// </summary>
        public enum WLAN_NOTIFICATION_ACM : int
        {
            wlan_notification_acm_connection_complete = 10,
            wlan_notification_acm_connection_attempt_fail = 11
        }

        /// <summary>
        /// Values are implicit, 0 for profile up to 5 for invalid, so the member order must stay as
        /// it is.
        /// </summary>
        public enum WLAN_CONNECTION_MODE
        {
            wlan_connection_mode_profile,
            wlan_connection_mode_temporary_profile,
            wlan_connection_mode_discovery_secure,
            wlan_connection_mode_discovery_unsecure,
            wlan_connection_mode_auto,
            wlan_connection_mode_invalid
        }

        /// <summary>
        /// With CharSet.Unicode, each ByValTStr counts UTF-16 characters, so strProfileName takes
        /// 256 characters inline. The nested DOT11_SSID keeps its own default character set. The
        /// bool field marshals as a 4-byte BOOL.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_CONNECTION_NOTIFICATION_DATA
        {
            public WLAN_CONNECTION_MODE wlanConnectionMode;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strProfileName;
            public DOT11_SSID dot11Ssid;
            public DOT11_BSS_TYPE dotBssType;
            public bool bSecurityEnabled;
            public uint wlanReasonCode;
            public uint dwFlags;
            /// <summary>
            /// Only the first character of the trailing variable-length profile XML lies in this
            /// layout; any further text that follows in memory is not read through this struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string FirstCharProfileXML;
        }

        /// <summary>
        /// Without a CharSet of its own, ByValTStr here reads 32 single-byte characters, matching
        /// the native byte array, and stops at the first zero byte. uSSIDLength gives how many of
        /// those bytes make up the SSID.
        /// </summary>
        public struct DOT11_SSID
        {
            public uint uSSIDLength;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string ucSSID;
        }


        /// <summary>
        /// Pack = 1 keeps the struct at exactly 6 bytes, with one as the first octet of the address
        /// and six as the last.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DOT11_MAC_ADDRESS
        {
            public byte one;
            public byte two;
            public byte three;
            public byte four;
            public byte five;
            public byte six;
        }


        /// <summary>
        /// Implicit values run from 0 for not_ready to 7 for authenticating, so member order must
        /// match the native enum.
        /// </summary>
        public enum WLAN_INTERFACE_STATE : int
        {
            wlan_interface_state_not_ready,
            wlan_interface_state_connected,
            wlan_interface_state_ad_hoc_network_formed,
            wlan_interface_state_disconnecting,
            wlan_interface_state_disconnected,
            wlan_interface_state_associating,
            wlan_interface_state_discovering,
            wlan_interface_state_authenticating
        }


        /// <summary>
        /// The native BSSID list is variable-length, so fixed one- and two-entry shapes stand in
        /// for it. uNumOfEntries and uTotalNumOfEntries should match the number of bssid_ fields
        /// filled in. A pointer to such a struct goes in
        /// WLAN_CONNECTION_PARAMETERS.pDesiredBssidList_IntPtr.
        /// </summary>
        public struct DOT11_BSSID_LIST_1_ENTRY
        {
            public NDIS_OBJECT_HEADER Header;
            public uint uNumOfEntries;
            public uint uTotalNumOfEntries;
            public DOT11_MAC_ADDRESS bssid_0;
        }

        public struct DOT11_BSSID_LIST_2_ENTRY
        {
            public NDIS_OBJECT_HEADER Header;
            public uint uNumOfEntries;
            public uint uTotalNumOfEntries;
            public DOT11_MAC_ADDRESS bssid_0;
            public DOT11_MAC_ADDRESS bssid_1;
        }

        /// <summary>
        /// Members without a value count up from the previous one. For example, current_connection
        /// is 7 (autoconf_start 0, autoconf_enabled 1, … interface_state 6), and rssi is
        /// 0x10000102, two past msm_start.
        /// </summary>
        public enum WLAN_INTF_OPCODE : int
        {
            wlan_intf_opcode_autoconf_start = 0x000000000,
            wlan_intf_opcode_autoconf_enabled,
            wlan_intf_opcode_background_scan_enabled,
            wlan_intf_opcode_media_streaming_mode,
            wlan_intf_opcode_radio_state,
            wlan_intf_opcode_bss_type,
            wlan_intf_opcode_interface_state,
            wlan_intf_opcode_current_connection,
            wlan_intf_opcode_channel_number,
            wlan_intf_opcode_supported_infrastructure_auth_cipher_pairs,
            wlan_intf_opcode_supported_adhoc_auth_cipher_pairs,
            wlan_intf_opcode_supported_country_or_region_string_list,
            wlan_intf_opcode_current_operation_mode,
            wlan_intf_opcode_supported_safe_mode,
            wlan_intf_opcode_certified_safe_mode,
            wlan_intf_opcode_autoconf_end = 0x0fffffff,
            wlan_intf_opcode_msm_start = 0x10000100,
            wlan_intf_opcode_statistics,
            wlan_intf_opcode_rssi,
            wlan_intf_opcode_msm_end = 0x1fffffff,
            wlan_intf_opcode_security_start = 0x20010000,
            wlan_intf_opcode_security_end = 0x2fffffff,
            wlan_intf_opcode_ihv_start = 0x30000000,
            wlan_intf_opcode_ihv_end = 0x3fffffff
        }


        public enum WLAN_OPCODE_VALUE_TYPE : int
        {
            wlan_opcode_value_type_query_only = 0,
            wlan_opcode_value_type_set_by_group_policy = 1,
            wlan_opcode_value_type_set_by_user = 2,
            wlan_opcode_value_type_invalid = 3
        }

        /// <summary>
        /// Nested inline in WLAN_CONNECTION_ATTRIBUTES. dot11Bssid is the 6-byte packed address,
        /// and the three uints after the PHY type are read as raw native values.
        /// </summary>
        public struct WLAN_ASSOCIATION_ATTRIBUTES
        {
            public DOT11_SSID dot11Ssid;
            public DOT11_BSS_TYPE dot11BssType;
            public DOT11_MAC_ADDRESS dot11Bssid;
            public DOT11_PHY_TYPE dot11PhyType;
            public uint uDot11PhyIndex;
            public uint wlanSignalQuality;
            public uint ulRxRate;
            public uint ulTxRate;
        }

        /// <summary>
        /// WlanQueryInterface returns this shape for wlan_intf_opcode_current_connection. It is
        /// read from ppData with Marshal.PtrToStructure, and the buffer is then passed to
        /// WlanFreeMemory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_CONNECTION_ATTRIBUTES
        {
            public WLAN_INTERFACE_STATE isState;
            public WLAN_CONNECTION_MODE wlanConnectionMode;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strProfileName;
            public WLAN_ASSOCIATION_ATTRIBUTES wlanAssociationAttributes;
            public WLAN_SECURITY_ATTRIBUTES wlanSecurityAttributes;
        }

        /// <summary>
        /// strProfile is marshalled as a wide-string pointer because of its own MarshalAs. Its
        /// content depends on wlanConnectionMode: a profile name for profile mode, profile XML for
        /// a temporary profile. The two IntPtr fields point to a DOT11_SSID and a DOT11_BSSID_LIST
        /// in unmanaged memory the caller allocates, which must stay valid until WlanConnect
        /// returns.
        /// </summary>
        public struct WLAN_CONNECTION_PARAMETERS
        {
            public WLAN_CONNECTION_MODE wlanConnectionMode;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string strProfile;
            public IntPtr pDot11Ssid_IntPtr;
            public IntPtr pDesiredBssidList_IntPtr;
            public DOT11_BSS_TYPE dot11BssType;
            public WLAN_CONNECTION_FLAGS dwFlags;
        }

        [Flags]
        public enum WLAN_CONNECTION_FLAGS : int
        {
            WLAN_CONNECTION_HIDDEN_NETWORK = 0x00000001,
            WLAN_CONNECTION_ADHOC_JOIN_ONLY = 0x00000002,
            WLAN_CONNECTION_IGNORE_PRIVACY_BIT = 0x00000004,
            WLAN_CONNECTION_EAPOL_PASSTHROUGH = 0x00000008,
            WLAN_CONNECTION_PERSIST_DISCOVERY_PROFILE = 0x00000010,
            WLAN_CONNECTION_PERSIST_DISCOVERY_PROFILE_CONNECTION_MODE_AUTO = 0x00000020,
            WLAN_CONNECTION_PERSIST_DISCOVERY_PROFILE_OVERWRITE_EXISTING = 0x00000040,
        }

        /// <summary>
        /// The values overlap: WRITE (0x70023) contains every bit of EXECUTE (0x20021) and READ
        /// (0x20001). A HasFlag(WLAN_READ_ACCESS) test is therefore true for write access as well,
        /// so compare for equality when the exact level matters.
        /// </summary>
        [Flags]
        public enum WLAN_ACCESS_GRANTED_FLAG : int
        {
            WLAN_READ_ACCESS = 0x00020001,
            WLAN_EXECUTE_ACCESS = 0x00020021,
            WLAN_WRITE_ACCESS = 0x00070023,
        }

        /// <summary>
        /// GROUP_ALL_USER is 0, so HasFlag on it is always true; an all-user profile is recognised
        /// by the absence of the other bits.
        /// </summary>
        [Flags]
        public enum WLAN_PROFILE_FLAGS : int
        {
            WLAN_PROFILE_GROUP_ALL_USER = 0x0,
            WLAN_PROFILE_GROUP_POLICY = 0x1,
            WLAN_PROFILE_USER = 0x2,
            WLAN_PROFILE_GET_PLAINTEXT_KEY = 0x4
        }


        /// <summary>
        /// Each entry is 256 UTF-16 characters (512 bytes) plus the 4-byte flags, 516 bytes in all,
        /// which is the stride between entries in a profile list buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_PROFILE_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strProfileName;
            public WLAN_PROFILE_FLAGS dwProfileFlags;
        };

        /// <summary>
        /// Mirrors the two leading uints of the native profile list, 8 bytes. Entries start right
        /// after it, so entry i lies at ppProfileList + 8 + i × 516; for example, entry 2 is at
        /// offset 1040.
        /// </summary>
        internal struct WLAN_PROFILE_INFO_LIST_HEADER
        {
            public uint numberOfItems;
            public uint index;
        };

        /// <summary>
        /// None of the P/Invoke signatures here takes or returns this shape. It pairs a
        /// WLAN_PROFILE_INFO with the profile's XML and SSID text as ordinary managed strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_PROFILE_INFO_AND_SSID
        {
            public WLAN_PROFILE_INFO ProfileInfo;
            public string ProfileXML;
            public string SSID_str;
        }

        #region P/Invokes
        /// <summary>
        /// Returns a Win32 error code, 0 on success. pReserved is passed as IntPtr.Zero, and the
        /// returned clientHandle is needed by the other calls until WlanCloseHandle releases it.
        /// </summary>
        [DllImport("wlanapi.dll")]
        public static extern int WlanOpenHandle([In]  uint clientVersion, 
                                                [In, Out] IntPtr pReserved, 
                                                out uint negotiatedVersion, 
                                                out IntPtr clientHandle);
        [DllImport("wlanapi.dll")]
        public static extern int WlanCloseHandle([In] IntPtr clientHandle, 
                                                       [In, Out] IntPtr pReserved);

        /// <summary>
        /// Releases buffers the API allocated and returned through out pointers; it is not for
        /// memory the caller allocated with Marshal.
        /// </summary>
        [DllImport("wlanapi.dll")]
        public static extern void WlanFreeMemory(IntPtr pMemory);

        /// <summary>
        /// LPStruct marshals the Guid as a pointer to a GUID. pstrProfileXml receives a native wide
        /// string, read with Marshal.PtrToStringUni and then passed to WlanFreeMemory.
        /// </summary>
        [DllImport("wlanapi.dll")]
        public static extern int WlanGetProfile([In] IntPtr hClientHandle,
                                         [In, MarshalAs(UnmanagedType.LPStruct)] Guid pInterfaceGuid,
                                         [In, MarshalAs(UnmanagedType.LPWStr)] string strProfileName,
                                         [In] IntPtr pReserved,
                                         out IntPtr pstrProfileXml,
                                         [Optional] out WLAN_PROFILE_FLAGS pdwFlags,
                                         [Optional] out WLAN_ACCESS_GRANTED_FLAG pdwGrantedAccess);


        /// <summary>
        /// ppProfileList receives a WLAN_PROFILE_INFO_LIST_HEADER followed by numberOfItems
        /// WLAN_PROFILE_INFO entries in one native buffer, which is freed with WlanFreeMemory after
        /// reading.
        /// </summary>
        [DllImport("wlanapi.dll")]
        public static extern int WlanGetProfileList([In] IntPtr hClientHandle,
                                                [In, MarshalAs(UnmanagedType.LPStruct)] Guid pInterfaceGuid,
                                                [In] IntPtr pReserved,
                                                out IntPtr ppProfileList);

        /// <summary>
        /// bIgnoreDuplicate marshals as a 4-byte BOOL. funcCallback follows the lifetime rule of
        /// WLAN_NOTIFICATION_CALLBACK, and pdwPrevNotifSource receives the sources registered
        /// before this call.
        /// </summary>
        [DllImport("wlanapi.dll")]
        public static extern int WlanRegisterNotification([In]   IntPtr hClientHandle, 
                                                         [In]    WLAN_NOTIFICATION_SOURCE dwNotifSource, 
                                                         [In]    bool bIgnoreDuplicate, 
                                                         [In]    WLAN_NOTIFICATION_CALLBACK funcCallback, 
                                                         [In]    IntPtr callbackContext, 
                                                         [In]    IntPtr reserved, 
                                                         out WLAN_NOTIFICATION_SOURCE                     pdwPrevNotifSource);

        /// <summary>
        /// The return code covers only the start of the request. Whether the connection succeeded
        /// arrives later as an ACM notification, connection_complete or connection_attempt_fail.
        /// The pointers inside pConnectionParameters must stay valid for the duration of this call.
        /// </summary>
        [DllImport("wlanapi.dll")]
        public static extern int WlanConnect([In]  IntPtr                      hClientHandle,
                                                 [In, MarshalAs(UnmanagedType.LPStruct)] Guid pInterfaceGuid,
                                                 [In]  ref WLAN_CONNECTION_PARAMETERS pConnectionParameters,
                                                 IntPtr pReserved);

        /// <summary>
        /// Unlike the other imports it returns uint and names the library without the .dll
        /// extension, which Windows resolves to the same file. ppData receives a native buffer of
        /// pdwDataSize bytes whose shape depends on OpCode, and it is freed with WlanFreeMemory.
        /// </summary>
        [DllImport("Wlanapi")]
        public static extern uint WlanQueryInterface(
            [In]                                                IntPtr hClientHandle,
            [In][MarshalAs(UnmanagedType.LPStruct)] Guid pInterfaceGuid,
            WLAN_INTF_OPCODE OpCode,
            IntPtr pReserved,
            out uint pdwDataSize,
            ref IntPtr ppData,
            out WLAN_OPCODE_VALUE_TYPE pWlanOpcodeValueType);

        #endregion
    }
}
