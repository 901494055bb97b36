/*
 * Talks to the access-point selection service over two local named pipes. Each command builds a
 * PipeRequest with the command name, the client token from MAIN.Art(), an adapter index and guid,
 * and its arguments as invariant-culture text passed through MAIN.ToUnicodeString. It writes that
 * request as one JSON line on a fresh command-pipe connection and reads back one reply line. Send
 * returns that line as text, SendBool reduces it to ok or not, and SendInt to a numeric code.
 * HangOnNotificationPipe instead holds one connection open, subscribes, and hands event lines to
 * MAIN.m_NotificationClient until the pipe ends or MAIN.m_NotificationThreadRun turns false.
 * DisposeAllPipes closes that held connection from elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace WelvoLor
{
    /// <summary>
    /// a command to the access-point selection service: its name, the client's token, the adapter it is for
    /// (index -1 and guid "" for the whole service) and its arguments, every string \u-escaped
    /// </summary>
    [DataContract]
    class PipeRequest
    {
        /// <summary>
        /// the command name goes out as given; it is the only string in the request that is not
        /// passed through Escape
        /// </summary>
        [DataMember] public string cmd;
        /// <summary>
        /// taken again from MAIN.Art() for every request, so a changed token is used from the next
        /// command on
        /// </summary>
        [DataMember] public string tok;
        [DataMember] public int index;
        [DataMember] public string guid;
        /// <summary>
        /// each argument travels as its invariant-culture text, so numbers look the same on any
        /// locale and true becomes "True"
        /// </summary>
        [DataMember] public string[] args;
    }

    /// <summary>
    /// the client's half of the pipes to the access-point selection service. Each command is one JSON line on the
    /// command pipe, answered by one JSON line {status, code, payload}; status "unauthorized" means the service refused
    /// the token. The notification pipe carries one WelvoLorEvent a line, an empty line being a kick.
    /// </summary>
    static class PIPE_HELPER
    {
        /// <summary>
        /// both names are opened on the local machine only, since every connection here uses server
        /// "."
        /// </summary>
        internal const string strCommandPipeName = "WelvoLor.Command";
        internal const string strNotificationPipeName = "WelvoLor.Notification";
        /// <summary>
        /// applies to each Connect; a service not listening within two seconds makes Connect throw
        /// a TimeoutException
        /// </summary>
        const int iConnectTimeoutMilliseconds = 2000;

        /// <summary>
        /// the open notification connection, kept in a field so DisposeAllPipes, called from
        /// another thread, can reach and close it
        /// </summary>
        static NamedPipeClientStream _notificationPipe = null;

        internal static string ToJson<T>(T t)
        {
            using (var memoryStream = new MemoryStream())
            {
                // WriteObject writes UTF-8 by default, which is why the bytes are decoded as UTF-8
                // here
                new DataContractJsonSerializer(typeof(T)).WriteObject(memoryStream, t);
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        internal static T FromJson<T>(string strJson)
        {
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strJson)))
            {
                // a line that is not JSON of type T makes ReadObject throw; inside Send that
                // exception is caught and turned into null
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(memoryStream);
            }
        }

        static string Escape(object oArgument)
        {
            // a null argument becomes an empty string through Convert.ToString before it is
            // escaped
            return MAIN.ToUnicodeString(Convert.ToString(oArgument, CultureInfo.InvariantCulture));
        }

        static string Request(string strCommand, int iIndex, string strGuid, object[] oArrayArgument)
        {
            // the arguments array must not be null; a params call with no extra arguments passes
            // an empty array, giving an empty args list
            var pipeRequest = new PipeRequest { cmd = strCommand, tok = Escape(MAIN.Art()), index = iIndex, guid = Escape(strGuid), args = oArrayArgument.Select(Escape).ToArray() };
            return ToJson(pipeRequest);
        }

        /// <summary>
        /// sends a command; the reply line, or null when the service cannot be reached
        /// </summary>
        static string Send(string strCommand, int iIndex, string strGuid, params object[] oArrayArgument)
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", strCommandPipeName, PipeDirection.InOut))
                {
                    // a timeout or a missing service throws here and ends up in the catch below
                    // like any other pipe failure
                    pipe.Connect(iConnectTimeoutMilliseconds);
                    // UTF-8 without a byte order mark, so the line the service reads starts with
                    // the JSON itself
                    var streamWriter = new StreamWriter(pipe, new UTF8Encoding(false));
                    // the serializer escapes line breaks inside strings, so the whole request
                    // stays on this one line
                    streamWriter.WriteLine(Request(strCommand, iIndex, strGuid, oArrayArgument));
                    // without Flush the request would sit in the writer's buffer while ReadLine
                    // waits for a reply that never comes
                    streamWriter.Flush();
                    // null when the service closes the pipe without answering
                    string strReply = new StreamReader(pipe, Encoding.UTF8).ReadLine();
                    // a reply with no status member still parses, leaving status null, and clears
                    // the flag; a missing reply clears it as well
                    MAIN.UnauthorizedPipeAccess = null != strReply && FromJson<ApplicationLogResponse>(strReply).status == "unauthorized";
                    return strReply;
                }
            }
            catch (Exception e)
            {
                // the command name labels the log entry, and the caller sees only null
                DEBUG.LogException("PIPE_HELPER." + strCommand, e);
                return null;
            }
        }

        static bool SendBool(string strCommand, int iIndex, string strGuid, params object[] oArrayArgument)
        {
            string strReply = Send(strCommand, iIndex, strGuid, oArrayArgument);
            // only status "ok" counts as success; no reply counts as failure
            return null != strReply && FromJson<ApplicationLogResponse>(strReply).status == "ok";
        }

        /// <summary>
        /// 0: done; above 0: refused, with the reason; below 0: the service failed or cannot be reached
        /// </summary>
        static int SendInt(string strCommand, int iIndex, string strGuid, params object[] oArrayArgument)
        {
            string strReply = Send(strCommand, iIndex, strGuid, oArrayArgument);
            // -1 stands for "no reply"; any other value is the service's own code passed on
            // unchanged
            return null == strReply ? -1 : FromJson<ApplicationLogResponse>(strReply).code;
        }

        static string ListToJson(IEnumerable<string[]> listEntry)
        {
            // for example two rows become [["a","b"],["c","d"]], which then travels as a single
            // string argument
            return ToJson(listEntry.ToArray());
        }

        #region service
        internal static bool SendUINoDelay(int iCode, string strPayload, bool bWaitForReply, bool bPoll)
        {
            // sent to the whole service with index -1 and an empty guid; the four values travel in
            // this order
            return SendBool("SendUINoDelay", -1, "", iCode, strPayload, bWaitForReply, bPoll);
        }

        internal static bool SendClientDirectory(string strDirectory)
        {
            return SendBool("SendClientDirectory", -1, "", strDirectory);
        }

        internal static void DisposeAllPipes()
        {
            // copied to a local, so the null check and Dispose act on one object even if
            // HangOnNotificationPipe clears the field meanwhile
            NamedPipeClientStream notificationPipe = _notificationPipe;
            _notificationPipe = null;
            if (null != notificationPipe)
            {
                notificationPipe.Dispose();
            }
        }

        /// <summary>
        /// subscribes on the notification pipe and hands each event to the notification client, on this thread,
        /// until the pipe closes or the notification thread is to stop
        /// </summary>
        internal static bool HangOnNotificationPipe(int iTimeoutMilliseconds, string strFilter)
        {
            using (var pipe = new NamedPipeClientStream(".", strNotificationPipeName, PipeDirection.InOut))
            {
                // unlike Send, a failed connect here is not caught and reaches the caller as an
                // exception
                pipe.Connect(iConnectTimeoutMilliseconds);
                // stored before subscribing, so DisposeAllPipes can close this connection at any
                // point from here on
                _notificationPipe = pipe;
                var streamWriter = new StreamWriter(pipe, new UTF8Encoding(false));
                // strFilter is the Subscribe command's only argument and goes through the same
                // escaping as any other
                streamWriter.WriteLine(Request("Subscribe", -1, "", new object[] { strFilter }));
                streamWriter.Flush();

                var streamReader = new StreamReader(pipe, Encoding.UTF8);
                // the first line answers the subscription; event lines only follow it
                string strReply = streamReader.ReadLine();
                MAIN.UnauthorizedPipeAccess = null != strReply && FromJson<ApplicationLogResponse>(strReply).status == "unauthorized";
                // false both when the pipe closed without answering and when the token was
                // refused; any other status goes on to the event loop
                if (null == strReply || MAIN.UnauthorizedPipeAccess)
                {
                    return false;
                }

                string strLine;
                // the run flag is checked before each blocking read, so a stop request made while
                // blocked takes effect only once the next line, or the end of the pipe, arrives
                while (MAIN.m_NotificationThreadRun && null != (strLine = streamReader.ReadLine()))
                {
                    // the client is read afresh for each line, so replacing it takes effect from
                    // the next event; while it is null, events are skipped, not queued
                    IWelvoLorNotifyClient notificationClient = MAIN.m_NotificationClient;
                    // the run flag is checked again because ReadLine may have blocked for a long
                    // time; an empty line is never parsed
                    if (strLine.Length > 0 && null != notificationClient && MAIN.m_NotificationThreadRun)
                    {
                        // the handler runs on this reading thread, so a slow handler delays
                        // reading the next event
                        notificationClient.OnWelvoLorNotification(FromJson<WelvoLorEvent>(strLine));
                    }
                }
                // cleared before the using block disposes the pipe, so DisposeAllPipes no longer
                // reaches it
                _notificationPipe = null;
            }
            // true also when the loop ended because the run flag turned false
            return true;
        }

        internal static bool GetApplicationLog(ref string strLog)
        {
            string strReply = Send("GetApplicationLog", -1, "");
            if (null == strReply)
            {
                return false;
            }
            ApplicationLogResponse applicationLogResponse = FromJson<ApplicationLogResponse>(strReply);
            // the log is handed back even when the status is not "ok"
            strLog = applicationLogResponse.log;
            return applicationLogResponse.status == "ok";
        }

        internal static bool Diag1(int iMode, string strGuid, int iIndex, ref string strResult)
        {
            string strReply = Send("Diag1", iIndex, strGuid, iMode);
            // the raw reply line itself is the result, or an empty string when there was none
            strResult = strReply ?? "";
            return null != strReply && FromJson<ApplicationLogResponse>(strReply).status == "ok";
        }

        internal static bool Diag2(int iInterfaceIndex, string strMac, ref string strResult)
        {
            string strReply = Send("Diag2", -1, "", iInterfaceIndex, strMac);
            // like Diag1, the result is the whole reply line; the interface index and MAC go out
            // as the two arguments
            strResult = strReply ?? "";
            return null != strReply && FromJson<ApplicationLogResponse>(strReply).status == "ok";
        }
        #endregion

        #region global settings
        /// <summary>
        /// each global setting is one command to the whole service with one numeric argument; the
        /// bool tells only whether the service answered "ok"
        /// </summary>
        internal static bool SetTorritixOptimizer(ulong ulValue) { return SendBool("SetTorritixOptimizer", -1, "", ulValue); }
        internal static bool SetIgnoreVPN(ulong ulValue) { return SendBool("SetIgnoreVPN", -1, "", ulValue); }
        internal static bool SetIDET(ulong ulValue) { return SendBool("SetIDET", -1, "", ulValue); }
        internal static bool ScoreDiffPercentage(ulong ulValue) { return SendBool("ScoreDiffPercentage", -1, "", ulValue); }
        internal static bool SetServiceEnable(ulong ulValue) { return SendBool("SetServiceEnable", -1, "", ulValue); }
        internal static bool SetRoamingEnable(ulong ulValue) { return SendBool("SetRoamingEnable", -1, "", ulValue); }
        internal static bool SetDBWMEnable(ulong ulValue) { return SendBool("SetDBWMEnable", -1, "", ulValue); }
        internal static bool SetRTAudioModeMbps(ulong ulValue) { return SendBool("SetRTAudioModeMbps", -1, "", ulValue); }
        internal static bool SetRTAudioMode(ulong ulValue) { return SendBool("SetRTAudioMode", -1, "", ulValue); }
        internal static bool SetDBWMProbeMonthBudgetMB(ulong ulValue) { return SendBool("SetDBWMProbeMonthBudgetMB", -1, "", ulValue); }
        internal static bool SetCacheDW(ulong ulValue) { return SendBool("SetCacheDW", -1, "", ulValue); }
        internal static bool SetPOSTMode(ulong ulValue) { return SendBool("SetPOSTMode", -1, "", ulValue); }
        internal static bool SetSurvey1(ulong ulValue) { return SendBool("SetSurvey1", -1, "", ulValue); }
        internal static bool SetSurvey2(ulong ulValue) { return SendBool("SetSurvey2", -1, "", ulValue); }
        internal static bool SetSurvey3(ulong ulValue) { return SendBool("SetSurvey3", -1, "", ulValue); }
        /// <summary>
        /// bool arguments go out as "True" or "False"
        /// </summary>
        internal static bool SetLBEnable(bool bValue) { return SendBool("SetLBEnable", -1, "", bValue); }
        internal static bool SetLBWeightMode(ulong ulValue) { return SendBool("SetLBWeightMode", -1, "", ulValue); }
        internal static bool SetLBPaused(bool bValue) { return SendBool("SetLBPaused", -1, "", bValue); }
        #endregion

        #region adapter settings
        /// <summary>
        /// this adapter overload sends the command name SetServiceEnabled, not the global
        /// SetServiceEnable
        /// </summary>
        internal static bool SetServiceEnable(int iIndex, string strGuid, bool bValue) { return SendBool("SetServiceEnabled", iIndex, strGuid, bValue); }
        internal static bool SetPreferPrivateNetwork(int iIndex, string strGuid, bool bValue) { return SendBool("SetPreferPrivateNetwork", iIndex, strGuid, bValue); }
        internal static bool SetLatchToPrivateNetwork(int iIndex, string strGuid, bool bValue) { return SendBool("SetLatchToPrivateNetwork", iIndex, strGuid, bValue); }
        internal static bool SetForceAutoConnect(int iIndex, string strGuid, bool bValue) { return SendBool("SetForceAutoConnect", iIndex, strGuid, bValue); }
        /// <summary>
        /// sent under the command name SetPassiveMode
        /// </summary>
        internal static bool SetPassiveModeUlong(int iIndex, string strGuid, ulong ulValue) { return SendBool("SetPassiveMode", iIndex, strGuid, ulValue); }
        internal static bool SetScanInterval(int iIndex, string strGuid, ulong ulValue) { return SendBool("SetScanInterval", iIndex, strGuid, ulValue); }
        internal static bool SetLQCThreshold(int iIndex, string strGuid, ulong ulValue) { return SendBool("SetLQCThreshold", iIndex, strGuid, ulValue); }
        internal static bool SetAPScoreThreshold(int iIndex, string strGuid, ulong ulValue) { return SendBool("SetAPScoreThreshold", iIndex, strGuid, ulValue); }
        internal static bool SetAcceptAPSuggestion(int iIndex, string strGuid, bool bValue) { return SendBool("SetAcceptAPSuggestion", iIndex, strGuid, bValue); }
        internal static bool WFCP_Cancel(int iIndex, string strGuid, bool bValue) { return SendBool("WFCP_Cancel", iIndex, strGuid, bValue); }

        internal static bool SaveScoreCfgToRegistry(int iIndex, string strGuid, ScoreConfigParameterSet scoreConfigParameterSet)
        {
            // the six values travel as an unnamed string array, so their order is part of the
            // request
            return SendBool("SaveScoreCfg", iIndex, strGuid, scoreConfigParameterSet.SQMax, scoreConfigParameterSet.PNMax, scoreConfigParameterSet.MUMIMOMax, scoreConfigParameterSet.MBPSBumpMax, scoreConfigParameterSet.QBSSBumpMax, scoreConfigParameterSet.NOISEMax);
        }
        #endregion

        #region deny and allow lists: each is sent as the JSON of its [ssid, bssid] rows
        internal static bool SaveDenylistToRegistry(int iIndex, string strGuid, List<DenylistEntry> listDenylistEntry)
        {
            // each entry becomes a two-string row, ssid first; the resulting JSON string is
            // escaped again by Escape like any other argument
            return SaveDenylistToRegistryInternal(iIndex, strGuid, ListToJson(listDenylistEntry.Select(x => new[] { x.ssid, x.bssid })));
        }

        internal static bool SaveDenylistToRegistryInternal(int iIndex, string strGuid, string strJson)
        {
            return SendBool("SaveDenylist", iIndex, strGuid, strJson);
        }

        internal static bool SaveDenylistToRegistryInternal(int iIndex, string strGuid, string[][] strArrayArray)
        {
            // for callers that already hold the rows as arrays; they are serialized the same way
            // as the list overload's rows
            return SaveDenylistToRegistryInternal(iIndex, strGuid, ListToJson(strArrayArray));
        }

        internal static bool SaveAllowlistToRegistry(int iIndex, string strGuid, List<AllowlistEntry> listAllowlistEntry)
        {
            // the same row shape and encoding as the deny list, sent under the SaveAllowlist
            // command
            return SaveAllowlistToRegistryInternal(iIndex, strGuid, ListToJson(listAllowlistEntry.Select(x => new[] { x.ssid, x.bssid })));
        }

        internal static bool SaveAllowlistToRegistryInternal(int iIndex, string strGuid, string strJson)
        {
            return SendBool("SaveAllowlist", iIndex, strGuid, strJson);
        }

        internal static bool SaveAllowlistToRegistryInternal(int iIndex, string strGuid, string[][] strArrayArray)
        {
            return SaveAllowlistToRegistryInternal(iIndex, strGuid, ListToJson(strArrayArray));
        }
        #endregion

        #region networks
        internal static List<string> GetBssidsForNetwork(int iIndex, string strGuid, string strSsid)
        {
            string strReply = Send("GetBssidsForNetwork", iIndex, strGuid, strSsid);
            ResponseForGetBssidsForNetwork responseForGetBssidsForNetwork = null == strReply ? null : FromJson<ResponseForGetBssidsForNetwork>(strReply);
            // no reply, or a reply without bssids, gives an empty list rather than null
            return null == responseForGetBssidsForNetwork || null == responseForGetBssidsForNetwork.bssids ? new List<string>() : responseForGetBssidsForNetwork.bssids.ToList();
        }

        internal static int DeleteProfile(int iIndex, string strGuid, string strSsid)
        {
            // the result follows SendInt's sign convention, with -1 for no reply
            return SendInt("DeleteProfile", iIndex, strGuid, strSsid);
        }

        internal static int ConnectToAP(int iIndex, string strGuid, string strSsid, string strBssid, string strProfileXml, bool bSaveProfile, bool bForceWCP, int iAdditionalError)
        {
            // the eight arguments go out in this order; iAdditionalError is passed on as given
            return SendInt("ConnectToAP", iIndex, strGuid, strSsid, strBssid, strProfileXml, bSaveProfile, bForceWCP, iAdditionalError);
        }
        #endregion
    }
}
