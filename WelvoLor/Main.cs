/*
 * Static front end that probes a background service through PIPE_HELPER and reads settings through
 * REGISTRY. Initialize builds the Wlan client, records admin status and the callback, stores a
 * token and probes the service; IsServiceRunning then reuses a true probe for five seconds. A
 * background thread waits on the notification pipe while a client is registered, and is stopped
 * through a shared run flag plus, when forced, interrupt, join and abort. The remaining methods
 * re-read registry values into static fields and turn strings and candidates into escaped or JSON
 * text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

using System.Text;
using System.Text.RegularExpressions;

using System.Security.Principal;
using System.Security.Permissions;

using System.Threading;
using System.Globalization;

namespace WelvoLor
{
    class MAIN
    {
        internal const string DbgHdr   = @"[MITARIX]";
        /// <summary>
        /// Holds the current token; Initialize and UpdateArt overwrite it only with non-null
        /// values, and Art returns it.
        /// </summary>
        private static string _Tok = "";
        internal static bool UnauthorizedPipeAccess = false;

        static public Mutex DataStateMutex = new Mutex();
        static public Mutex ConfigWriteMutex = new Mutex();

        static bool ServiceRunning = false;

        static internal int SelectedIndex = 0;                      // Currently selected wifi adapter index
        static internal string SelectedGuid = "";                   // Currently selected wifi adapter guid
        static internal Guid SelectedGuidAsGuid;                    // Currently selected wifi adapter guid as a System.Guid

        static internal ulong BootCounter = 0;
        static internal ulong NumWifiAdapters = 0;
        static internal ulong MaxScoreDefault = 0;

        static internal string SystemGuidString = "";
        static internal string DBSPrimaryAdapterGuidString = "";
        static internal string ProfileNetworksJsonString = "";

        static internal bool NeedToSendCurrentDirectory = true;

        /// <summary>
        /// Callback given to Initialize; CallStrobeClient invokes it, and after DisconnectStrobe
        /// clears it those calls return null.
        /// </summary>
        static private Func<string, string> _StrobeClient = null;

        internal static Thread m_NotificationThread = null;
        /// <summary>
        /// Run flag read by the notification loop on each pass; StartNotificationThread sets it and
        /// KillNotificationThread clears it.
        /// </summary>
        internal static bool   m_NotificationThreadRun = true;

        internal static bool                 m_IsAdmin = false;
        internal static IWelvoLorNotifyClient m_NotificationClient = null;
        internal static WlanClient _wlanClient = null;

        /// <summary>
        /// Time of the last real service probe; IsServiceRunning reuses a true result for five
        /// seconds after it.
        /// </summary>
        static DateTime lastSvcPoll = DateTime.Now;

        static public bool Initialize(string art, string art2, Func<string, string> ClientStrobe)
        {
            try
            {
                // A failed construction is only reported, so _wlanClient can stay null while
                // Initialize carries on.
                if (_wlanClient == null)
                {
                    _wlanClient = new WlanClient();
                    DEBUG.DEBUG_OUT(200, string.Format("MAIN.Initialize - created _wlanClient {0}\n", _wlanClient));
                }
            }
            catch(Exception e)
            {
                DEBUG.DEBUG_OUT(200, @"MAIN.Initialize - EXCEPTION creating _wlanClient -- " + e.Message + "\n"); 
            }

            // Set data members and get admin status
            m_IsAdmin = IsUserAdministrator();
            _StrobeClient = ClientStrobe;

            if (art != null)
                MAIN._Tok = art;
            // The first token is in place before this probe; if the service answers, art2 replaces
            // it before the directory is sent.
            ServiceRunning = PIPE_HELPER.SendUINoDelay(0, @"", true, false);

            // This gets the number of adapters from the registry, so no pipe call is required.
            REGISTRY.GetRegistryNumWifiAdapters(ref NumWifiAdapters);

            if (ServiceRunning)
            {
                if (art2 != null)
                    MAIN._Tok = art2;

                // If sending fails, NeedToSendCurrentDirectory stays true, marking the directory
                // as still unsent.
                if (PIPE_HELPER.SendClientDirectory(System.IO.Directory.GetCurrentDirectory()))
                    NeedToSendCurrentDirectory = false;
            }
            // The result is only the probe outcome; admin status and adapter count are set either
            // way.
            return ServiceRunning;
        }

        internal static string CallStrobeClient(string x)
        {
            try
            {
                if (_StrobeClient != null)
                {
                    // An exception from the callback is caught and logged, and the method falls
                    // through to return null, the same as with no callback.
                    return _StrobeClient(x);
                }
            }
            catch (Exception e)
            {
                DEBUG.DEBUG_OUT(101, @"CallStrobeClient - EXCEPTION " + e.Message + "\n");
                Logger.Instance.Log("[" + DateTime.Now.ToString("hh:mm:ss.fff tt") + "] CallStrobeClient - EXCEPTION " + e.Message);
            }
            return null;
        }

        internal static void DisconnectStrobe()
        {
            _StrobeClient = null;
        }

        internal static void UpdateArt(string art)
        {
            if (art != null)
                MAIN._Tok = art;
        }

        static public void Dispose()
        {
            DEBUG.DEBUG_OUT(101, @"MAIN-Dispose() - killing notification thread\n");
            Logger.Instance.Log("[" + DateTime.Now.ToString("hh:mm:ss.fff tt") + "] MAIN-Dispose(): killing notification thread");

            MAIN.KillNotificationThread(true);
            PIPE_HELPER.DisposeAllPipes();
        }

        static internal string Art()
        {
            return MAIN._Tok;
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, ControlThread = true)]
        static internal void KillNotificationThread(bool force)
        {
            // Clearing the flag lets the loop end at its next check; without force the thread is
            // left to finish alone and the field keeps its reference.
            m_NotificationThreadRun = false;
                                            
            if (force && m_NotificationThread != null)
            {
                // Interrupt wakes the thread if it is blocked in Sleep, Join or Wait; it then gets
                // one second to exit before Abort is tried.
                m_NotificationThread.Interrupt();
                try
                {
                    if (!m_NotificationThread.Join(1000))
                    {
                        m_NotificationThread.Abort();
                    }
                }
                catch (Exception e) { DEBUG.DEBUG_OUT(101, @"KillNotificationThread - EXCEPTION " + e.Message + "\n");
                                      Logger.Instance.Log("[" + DateTime.Now.ToString("hh:mm:ss.fff tt") + "] KillNotificationThread - EXCEPTION " + e.Message); }
                // The field is cleared even if Join or Abort threw, so StartNotificationThread can
                // create a new thread later.
                m_NotificationThread = null;
            }
        }

        static internal void StartNotificationThread()
        {
            try
            {
                // The flag is set even when a thread object already exists; a new thread is
                // created only while the field is null.
                m_NotificationThreadRun = true;
                if (m_NotificationThread == null)
                {
                    m_NotificationThread = new Thread(new ThreadStart(NotificationThreadFunc));
                    m_NotificationThread.Start();
                }
            }
            catch (Exception e) { DEBUG.DEBUG_OUT(101, @"StartNotificationThread - EXCEPTION " + e.Message + "\n");
                                  Logger.Instance.Log("[" + DateTime.Now.ToString("hh:mm:ss.fff tt") + "] StartNotificationThread - EXCEPTION " + e.Message); }
        }

        static private void NotificationThreadFunc()
        {
            while (m_NotificationThreadRun)
            {
                // The flag is rechecked so a stop request made since the loop check skips the pipe
                // wait; with no registered client the loop only sleeps.
                if (m_NotificationClient != null && m_NotificationThreadRun)
                {
                    try
                    {
                        // An exception from the pipe wait, including ThreadInterruptedException
                        // from a forced kill, is logged and the loop goes on to check the flag.
                        PIPE_HELPER.HangOnNotificationPipe(-1, @"");
                    }
                    catch (Exception e)
                    {
                        DEBUG.DEBUG_OUT(102, DbgHdr + "NotificationThreadFunc: EXCEPTION - " + e.Message + ", m_NotificationThreadRun=" + m_NotificationThreadRun.ToString() + "\n");
                    }
                }

                if (m_NotificationThreadRun)
                {
                    try
                    {
                        // The one-second pause paces repeated waits; an interrupt here is caught
                        // so the loop ends on the flag check instead of by an exception.
                        Thread.Sleep(1000);
                    }
                    catch (Exception e)
                    {
                        DEBUG.DEBUG_OUT(102, DbgHdr + "NotificationThreadFunc: Sleep EXCEPTION - " + e.Message + "\n");
                    }
                }
            }
        }

        static public bool IsServiceRunning()
        {
            DateTime now = DateTime.Now;
            if (ServiceRunning)
            {
                // Example: a true result probed at 10:00:00 is returned until 10:00:04.999 with no
                // pipe call, while a false result is re-probed on every call.
                long elapsedTicks   = now.Ticks - lastSvcPoll.Ticks;
                TimeSpan elapsedSpan= new TimeSpan(elapsedTicks);
                if (elapsedSpan.TotalSeconds < 5.0)
                {
                    return true;
                }
            }
            // The last argument is true here, where Initialize passes false; the probe time is
            // recorded whatever the result.
            ServiceRunning = PIPE_HELPER.SendUINoDelay(0, @"", true, true);
            lastSvcPoll = now;
            return ServiceRunning;
        }

        static public string SystemGuid()
        {
            // Each getter refreshes its static field through a ref read on every call and returns
            // whatever the field holds afterwards.
            REGISTRY.GetRegistrySystemGuid(ref SystemGuidString);
            return SystemGuidString;
        }

        static public string DBSPrimaryAdapterGuid()
        {
            REGISTRY.GetRegistryDBSPrimaryAdapterGuid(ref DBSPrimaryAdapterGuidString);
            return DBSPrimaryAdapterGuidString;
        }

        static public string ProfiledNetworksJson()
        {
            REGISTRY.GetProfiledNetworksJson(ref ProfileNetworksJsonString);
            return ProfileNetworksJsonString;
        }

        static public ulong GetBootCounter()
        {
            REGISTRY.GetRegistryBootCounter(ref MAIN.BootCounter);
            return BootCounter;
        }

        static public ulong GetNumWifiAdapters()
        {
            REGISTRY.GetRegistryNumWifiAdapters(ref MAIN.NumWifiAdapters);
            return MAIN.NumWifiAdapters;
        }

        static public ulong APScoreMaxDefault()
        {
            // All four score getters share MaxScoreDefault, so each call overwrites the value left
            // by the others.
            REGISTRY.GetRegistryAPScoreMaxDefault(ref MAIN.MaxScoreDefault);
            return MAIN.MaxScoreDefault;
        }
        static public ulong APScoreMaxDefault_AC()
        {
            REGISTRY.GetRegistryAPScoreMaxDefault_AC(ref MAIN.MaxScoreDefault);
            return MAIN.MaxScoreDefault;
        }
        static public ulong APScoreMaxDefault_Mid_AC()
        {
            REGISTRY.GetRegistryAPScoreMaxDefault_Mid_AC(ref MAIN.MaxScoreDefault);
            return MAIN.MaxScoreDefault;
        }
        static public ulong APScoreMaxDefault_Low_AC()
        {
            REGISTRY.GetRegistryAPScoreMaxDefault_Low_AC(ref MAIN.MaxScoreDefault);
            return MAIN.MaxScoreDefault;
        }

        /// <summary>
        /// Any exception while querying the Windows identity or role counts as not administrator.
        /// </summary>
        static public bool IsUserAdministrator()
        {
            bool isAdmin;
            try
            {
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                isAdmin = false;
            }
            catch (Exception)
            {
                isAdmin = false;
            }
            return isAdmin;
        }

        /// <summary>
        /// Returns false instead of throwing when the sleep is interrupted or the argument is
        /// rejected, e.g. a negative value other than -1.
        /// </summary>
        static public bool Sleep(int ms)
        {
            try
            {
                System.Threading.Thread.Sleep(ms);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        static internal string ToUnicodeStringEx(string str)
        {
            // This function is similar to the ToUnicodeString function, except that it takes the first
            // conversion and re-encodes it as json so that it appears as a literal json-encoded string
            // rather than an actual string.
            string unicode_string = ToUnicodeString(str);
            var serializer = new DataContractJsonSerializer(typeof(string));
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, unicode_string);
            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            string json_string = sr.ReadToEnd();
            sr.Close();
            return json_string.Trim().Trim('\"');
        }

        static internal string ToUnicodeString(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                sb.Append("\\u" + ((int)c).ToString("X4"));
            }
            return sb.ToString();
        }

        static internal string FromUnicodeString(string unicode_escaped)
        {
            // converts strings from \uNNNN format to a single escaped char
            string result = unicode_escaped;
            // Collapsing doubled backslashes first lets the output of ToUnicodeStringEx decode
            // like single escapes; it also collapses any other doubled backslashes in the input.
            result = result.Replace(@"\\", @"\"); // a doubly escaped \\uNNNN is one escape
            Regex myReg = new Regex(@"\\[uU]([0-9A-Fa-f]{4})");
            result = myReg.Replace(result, match => ((char)int.Parse(match.Value.Substring(2), NumberStyles.HexNumber)).ToString());
            return result;
        }

        static internal string CandidateToJson(Candidate candidate)
        {
            // Every value is written as a quoted JSON string, numbers and flags included, in a
            // fixed key order, with classStr emitted under the key class.
            string s = "{"
               + "\"ssid\":\"" + candidate.ssid + "\""
               + ", \"bssid\":\"" + candidate.bssid + "\""
               + ", \"channel\":\"" + candidate.channel + "\""
               + ", \"band\":\"" + candidate.band + "\""
               + ", \"auto\":\"" + candidate.auto + "\""
               + ", \"cat\":\"" + candidate.cat + "\""
               + ", \"class\":\"" + candidate.classStr + "\""
               + ", \"channelwidths\":\"" + candidate.channelwidths + "\""
               + ", \"load\":\"" + candidate.load + "\""
               + ", \"lq\":\"" + candidate.lq + "\""
               + ", \"security\":\"" + candidate.security + "\""
               + ", \"score\":\"" + candidate.score + "\""
               + ", \"mumimo\":\"" + candidate.mumimo + "\""
               + ", \"scanned\":\"" + candidate.scanned + "\""
               + ", \"corporate\":\"" + candidate.corporate + "\""
               + ", \"coint\":\"" + candidate.coint + "\""
               + ", \"ano\":\"" + candidate.ano + "\""
               + "}";
            return s;
        }

        static internal string CandidatesToJson(List<Candidate> candidates, int limit = -1)
        {
            string s = "[";
            int i = 0;
            bool comma = false;
            foreach (Candidate c in candidates)
            {
                // A negative limit means no cap; e.g. limit 2 with five candidates emits two
                // objects, and limit 0 gives [].
                if ((limit >= 0) && (i >= limit)) break;

                // The comma flag puts a separator only between objects, so an empty list yields
                // [].
                if (comma) s += ", ";
                s += CandidateToJson(c);
                comma = true;
                i++;

                // Whatever the limit, output stops after 10001 candidates, because i is checked
                // only after the increment.
                if (i > 10000) break;
            }
            s += "]";
            return s;
        }
    }
}
