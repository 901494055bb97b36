/*
 * Exercises the IWelvoLor client against the service the fixture runs. The tests cover global
 * settings, read-only values, per-adapter state, candidate, deny and allow lists, connect reasons,
 * diagnostics, notifications, authorization and a stopped service. Each test gets a new client
 * from the constructor, but all of them talk to the one shared process. That is why several tests
 * put back what they change, such as ServiceEnable, adapter 1's Enabled flag, the lists of adapter
 * 0 and scan.json. Tests that rewrite scan.json through the fixture start each rewrite from the
 * original file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelvoLor;
using Xunit;

namespace ZenviRio.Tests
{
    [Collection("WelvoLor")]
    public class WelvoLorTests
    {
        /// <summary>
        /// The GUID of adapter 0 in scan.json, compared with DBSPrimaryAdapterGuid and passed to
        /// Diag1.
        /// </summary>
        const string strGuid0 = "{a1b2c3d4-0000-4000-8000-000000000001}";
        readonly WelvoLorServiceFixture _welvoLorServiceFixture;
        readonly IWelvoLor _welvoLor;

        public WelvoLorTests(WelvoLorServiceFixture welvoLorServiceFixture)
        {
            _welvoLorServiceFixture = welvoLorServiceFixture;
            // A new client for each test, made the way a program makes it.
            _welvoLor = WelvoLorServiceFixture.CreateWelvoLor();
        }

        [Fact]
        public void TheServiceRunsAndKeepsALogOfItsCommands()
        {
            Assert.True(_welvoLor.IsRunning);
            _welvoLor.IDET = 3;
            // The expected log line is the command name, then -1, then the value, spaced as the
            // service writes them.
            Assert.Contains("SetIDET -1  3", _welvoLor.ApplicationLog);
        }

        [Fact]
        public void GlobalSettingsAreReadBackAfterTheyAreSet()
        {
            _welvoLor.TorritixOptimizerMode = 2;
            _welvoLor.IgnoreVPN = 1;
            _welvoLor.ScoreDiffPercentage = 15;
            _welvoLor.ServiceEnable = 0;
            _welvoLor.DBWMEnable = true;
            _welvoLor.RoamingEnable = true;
            _welvoLor.RTAudioMode = true;
            _welvoLor.RTAudioModeMbps = 6;
            _welvoLor.POSTMode = 1;
            _welvoLor.TelemetryConnectionsCSVFileSizeMB = 64;
            _welvoLor.DBWMProbeMonthBudgetMB = 500;
            // The eleven values are compared as one tuple, so a failure shows all of them
            // together.
            Assert.Equal((2ul, 1ul, 15ul, 0ul, true, true, true, 6ul, 1ul, 64ul, 500ul),
                (_welvoLor.TorritixOptimizerMode, _welvoLor.IgnoreVPN, _welvoLor.ScoreDiffPercentage, _welvoLor.ServiceEnable, _welvoLor.DBWMEnable, _welvoLor.RoamingEnable, _welvoLor.RTAudioMode, _welvoLor.RTAudioModeMbps, _welvoLor.POSTMode, _welvoLor.TelemetryConnectionsCSVFileSizeMB, _welvoLor.DBWMProbeMonthBudgetMB));
            // RTAudioMode is also checked on its way back to false. ServiceEnable is returned to 1
            // because the service is shared with the other tests.
            _welvoLor.RTAudioMode = false;
            Assert.False(_welvoLor.RTAudioMode);
            _welvoLor.ServiceEnable = 1;
        }

        [Fact]
        public void ReadOnlyValuesComeFromTheService()
        {
            // These values come from scan.json as the fixture copies it: two adapters, adapter 0's
            // GUID as the primary, and HomeNet among the profiled networks.
            Assert.Equal(2ul, _welvoLor.NumberWifiAdapters);
            Assert.True(_welvoLor.BootCounter >= 1);
            Assert.True(Guid.TryParse(_welvoLor.SystemGuid, out Guid guid));
            Assert.Equal(strGuid0, _welvoLor.DBSPrimaryAdapterGuid);
            Assert.Contains("HomeNet", _welvoLor.ProfiledNetworksJson);
            Assert.Equal((100ul, 90ul, 70ul, 50ul), (_welvoLor.APScoreMaxDefault, _welvoLor.APScoreMaxDefault_AC, _welvoLor.APScoreMaxDefault_Mid_AC, _welvoLor.APScoreMaxDefault_Low_AC));
            Assert.False(_welvoLor.VPNFound);
            // Only a lower bound is checked, so a zero or unset time fails.
            Assert.True(_welvoLor.InstallTime > 1700000000);
            Assert.Equal((0ul, 0ul), (_welvoLor.EnablePilot, _welvoLor.QuietPeriod));
            Assert.Equal(new[] { "HomeNet", "Office" }, _welvoLor.NetAllowList);
            Assert.Equal("[\"BadNet\"]", _welvoLor.NetDenyListJson);
        }

        [Fact]
        public void SurveysAreClearedOnceRead()
        {
            // Replacing the vpnfound entry with a surveys array gives the service the survey
            // values 0 and 7. The service picks up the rewrite on its own, so the read below is
            // polled.
            _welvoLorServiceFixture.SetScanFile(x => x.Replace("\"vpnfound\": false", "\"surveys\": [ 0, 7 ]"));
            ulong ulSurvey = 0;
            // WaitFor repeats the read until it is non-zero. The assignment inside the lambda
            // keeps the last value read for the check after it.
            Assert.True(StandInService.WaitFor(() => 0 != (ulSurvey = _welvoLor.Survey2)));
            Assert.Equal(7ul, ulSurvey);
            // The file still holds 7, but the first read consumed it, so this read returns 0.
            Assert.Equal(0ul, _welvoLor.Survey2);
        }

        [Fact]
        public void TelemetrySummaryCountsTodaysSwitches()
        {
            IAPS aps = _welvoLor.APS[0];
            // Going to -02 and then back to -01 on adapter 0 gives the service at least one switch
            // to count in today's summary.
            aps.ConnectAP("HomeNet", "aa-bb-cc-dd-ee-02");
            aps.ConnectAP("HomeNet", "aa-bb-cc-dd-ee-01");

            string strJson = _welvoLor.TelemtrySummaryStatsJson;
            // The summary's Timestamp is the local date in yyyy-MM-dd form.
            Assert.Contains("\"Timestamp\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"", strJson);
            Assert.DoesNotContain("\"NumberOfTimes_SwitchedToBetterAP\":0", strJson);
        }

        [Fact]
        public void AdapterStateAndSettings()
        {
            IAPS aps = _welvoLor.APS[1];
            // Adapter 1 is the second adapter in scan.json, with PHY class AX.
            // ConnectReportsWhyItCannot inserts its flags after that "phyclass": "AX", entry.
            Assert.Equal(("{a1b2c3d4-0000-4000-8000-000000000002}", "Wi-Fi 2", "aa-bb-cc-00-00-02", "AX"), (aps.AdapterGuid, aps.AdapterName, aps.AdapterMac, aps.AdapterHighestPHYClass));
            Assert.True(aps.AdapterEnabled && aps.RadioEnabled && !aps.VPNInhibited && !aps.AirplaneModeInhibited && !aps.IsDBSPrimary);
            Assert.True(aps.ScanCount >= 1);

            // Enabled is set back to true at the end, because other tests connect through adapter
            // 1.
            aps.Enabled = false;
            aps.PreferPrivateEnabled = true;
            aps.LatchToPrivateEnabled = true;
            aps.ForceAutoConnectEnabled = true;
            aps.PassiveMode = PassiveModeState.Popup;
            aps.ScanInterval = 45;
            aps.LQCThreshold = 12;
            aps.ScoreThreshold = 66;
            aps.ScoreConfiguration = new ScoreConfigParameterSet { SQMax = 1, PNMax = 2, MUMIMOMax = 3, MBPSBumpMax = 4, QBSSBumpMax = 5, NOISEMax = 6 };
            Assert.Equal((false, true, true, true, PassiveModeState.Popup, 45ul, 12ul, 66ul), (aps.Enabled, aps.PreferPrivateEnabled, aps.LatchToPrivateEnabled, aps.ForceAutoConnectEnabled, aps.PassiveMode, aps.ScanInterval, aps.LQCThreshold, aps.ScoreThreshold));
            // Score configuration is kept per adapter: adapter 1 reads NOISEMax 6 while adapter 0
            // still reads 0. DefaultScoreConfiguration keeps its own values after the set.
            Assert.Equal(6u, aps.ScoreConfiguration.NOISEMax);
            Assert.Equal(40u, aps.DefaultScoreConfiguration.SQMax);
            Assert.Equal(0u, _welvoLor.APS[0].ScoreConfiguration.NOISEMax);
            aps.Enabled = true;
        }

        [Fact]
        public void CandidatesAreSplitByProfileAndSuggestedByScore()
        {
            IAPS aps = _welvoLor.APS[0];
            // Both lists are emptied first, because they filter the candidates and
            // DenyAndAllowListsInTheirListAndJsonForms sets them on adapter 0.
            aps.Denylist = new List<DenylistEntry>();
            aps.Allowlist = new List<AllowlistEntry>();
            List<Candidate> listCandidate = aps.CandidatesList;
            // Only networks with a profile are candidates, here -01 then -02. The network without
            // a profile goes to NoProfileCandidatesList instead.
            Assert.Equal(new[] { "aa-bb-cc-dd-ee-01", "aa-bb-cc-dd-ee-02" }, listCandidate.Select(x => x.bssid));
            Assert.Equal("5Ghz", listCandidate[0].band);
            // This SSID carries a non-ASCII letter and quotes, so it checks the escaping on the
            // way through the service.
            Assert.Equal("Café \"Net\"", aps.NoProfileCandidatesList.Single().ssid);
            Assert.Contains("\"bssid\":\"aa-bb-cc-dd-ee-01\"", aps.CandidatesListJson);
            Assert.Equal("[\"HomeNet\"]", aps.ProfiledNetworksInRangeJson);
            Assert.Equal(new[] { "aa-bb-cc-dd-ee-01", "aa-bb-cc-dd-ee-02" }, aps.GetBssidsForNetwork("HomeNet"));
            // An SSID that is not in range gives an empty sequence rather than an exception.
            Assert.Empty(aps.GetBssidsForNetwork("Nowhere"));

            aps.ConnectAP("HomeNet", "aa-bb-cc-dd-ee-02");
            // While connected to -02, the service suggests -01 first and -02 second.
            Assert.Equal(("HomeNet", "aa-bb-cc-dd-ee-01", "aa-bb-cc-dd-ee-02"), (aps.SuggestedNetworkSSID, aps.SuggestedNetworkBSSID, aps.SuggestedNetworkBSSID2));
            // Accepting the suggestion connects to -01. After that the suggestion becomes -02, the
            // BSSID just left.
            aps.AcceptAPSuggestion = true;
            Assert.Equal(("HomeNet", "aa-bb-cc-dd-ee-01", "connected"), (aps.CurrentNetworkSsid, aps.CurrentNetworkBssid, aps.CurrentConnectStatus));
            Assert.Equal("aa-bb-cc-dd-ee-02", aps.SuggestedNetworkBSSID);
            // With a single connection the secondary SSID is the empty string.
            Assert.Equal("", aps.CurrentNetworkSsid_Secondary);

            aps.WFCP_Cancel = true;
            // Setting WFCP_Cancel shows its result through StatusMessage.
            Assert.Equal("connect cancelled", aps.StatusMessage);
        }

        [Fact]
        public void DenyAndAllowListsInTheirListAndJsonForms()
        {
            IAPS aps = _welvoLor.APS[0];
            aps.Allowlist = new List<AllowlistEntry>();
            // Denying the only network without a profile, by SSID and BSSID, empties
            // NoProfileCandidatesList.
            aps.Denylist = new List<DenylistEntry> { new DenylistEntry("Café \"Net\"", "aa-bb-cc-dd-ee-03") };
            Assert.Equal("Café \"Net\"", aps.Denylist.Single().ssid);
            Assert.Empty(aps.NoProfileCandidatesList);

            // The JSON form is an array of [ssid, bssid] pairs. Denying HomeNet's -02 leaves one
            // candidate.
            aps.DenylistJson = "[[\"HomeNet\",\"aa-bb-cc-dd-ee-02\"]]";
            Assert.Equal("[[\"HomeNet\",\"aa-bb-cc-dd-ee-02\"]]", aps.DenylistJson);
            Assert.Single(aps.CandidatesList);

            // a pre-escaped list, and one the parser refuses, which is left as it was
            aps.DenylistJson = "[[\"" + _welvoLor.ToUnicodeString("Office") + "\",\"\"]]";
            Assert.Equal("Office", aps.Denylist.Single().ssid);
            aps.DenylistJson = "not json";
            Assert.Equal("Office", aps.Denylist.Single().ssid);

            // the allow list, once it has entries, is honoured alone; adapter 1 reads the lists that adapter 0 keeps
            _welvoLor.APS[1].AllowlistJson = "[[\"HomeNet\",\"aa-bb-cc-dd-ee-01\"]]";
            Assert.Equal("aa-bb-cc-dd-ee-01", aps.CandidatesList.Single().bssid);
            Assert.Equal("HomeNet", _welvoLor.APS[1].Allowlist.Single().ssid);
            // Both lists are emptied again so that later tests on adapter 0 see every candidate.
            aps.Allowlist = new List<AllowlistEntry>();
            aps.Denylist = new List<DenylistEntry>();
        }

        [Fact]
        public void ConnectReportsWhyItCannot()
        {
            IAPS aps = _welvoLor.APS[1];
            string strReason = "";
            // For a BSSID in range of adapter 1 the call returns true with the reason "none". For
            // one that is not there it returns false with "unknown".
            Assert.True(aps.ConnectAP(ref strReason, "Office", "aa-bb-cc-dd-ee-11"));
            Assert.Equal("none", strReason);
            Assert.False(aps.ConnectAP(ref strReason, "Office", "aa-bb-cc-dd-ee-99"));
            Assert.Equal("unknown", strReason);

            // Each case pairs a flag with the reason it must produce. Each rewrite starts from the
            // original scan.json, so only one flag is set at a time.
            foreach (var tupleCase in new[] { Tuple.Create("vpninhibited\": true", "vpn"), Tuple.Create("airplanemode\": true", "airplane mode"), Tuple.Create("radiooff\": true", "radio disabled"), Tuple.Create("adapterdisabled\": true", "adapter disabled") })
            {
                // The flag is inserted right after each "phyclass": "AX", entry, inside the same
                // adapter object.
                _welvoLorServiceFixture.SetScanFile(x => x.Replace("\"phyclass\": \"AX\",", "\"phyclass\": \"AX\", \"" + tupleCase.Item1 + ","));
                Assert.False(aps.ConnectAP(ref strReason, "Office", "aa-bb-cc-dd-ee-11"));
                Assert.Equal(tupleCase.Item2, strReason);
            }
            // The original scan.json is restored so the last flag does not reach later tests.
            _welvoLorServiceFixture.SetScanFile(x => x);
        }

        [Fact]
        public void DeletesAProfileOnce()
        {
            IAPS aps = _welvoLor.APS[1];
            // This overload takes a profile XML string, and with it Office then appears among the
            // profiled networks in range.
            Assert.True(aps.ConnectAP("Office", "aa-bb-cc-dd-ee-11", "<WLANProfile/>"));
            Assert.Equal("[\"Office\"]", aps.ProfiledNetworksInRangeJson);
            Assert.True(aps.DeleteProfile("Office"));
            // A second delete of the same name returns false instead of throwing.
            Assert.False(aps.DeleteProfile("Office"));
            Assert.Equal("[]", aps.ProfiledNetworksInRangeJson);
        }

        [Fact]
        public void LoadBalancing()
        {
            ILB lb = _welvoLor.LB;
            Assert.True(lb.IsAvailable);
            lb.LBEnabled = true;
            lb.LBWeightMode = 2;
            lb.LBPaused = true;
            Assert.Equal((true, 2ul, true), (lb.LBEnabled, lb.LBWeightMode, lb.LBPaused));
            // LBPaused is set back to false; LBEnabled and LBWeightMode stay as set.
            lb.LBPaused = false;
            Assert.False(lb.LBPaused);
        }

        [Fact]
        public void DiagnosticsOfAnAdapterAndOfAnInterface()
        {
            // Diag1 is read after adapter 0 connects to -01. Its JSON gives every value as a
            // string, such as "87".
            _welvoLor.APS[0].ConnectAP("HomeNet", "aa-bb-cc-dd-ee-01");
            string strDiag1 = _welvoLor.Diag1(2, 0, strGuid0);
            Assert.Contains("\"apscore\":\"87\"", strDiag1);
            Assert.Contains("\"blast\":\"2\"", strDiag1);
            Assert.Contains("\"adapterclass\":\"BE\"", strDiag1);
            // A GUID that matches no adapter makes Diag1 throw a plain Exception.
            Assert.Throws<Exception>(() => _welvoLor.Diag1(0, 0, "{00000000-0000-0000-0000-000000000000}"));
            // Diag2 takes a MAC instead of a GUID, here adapter 1's.
            Assert.Contains("\"status\":\"ok\"", _welvoLor.Diag2(3, "aa-bb-cc-00-00-02"));
        }

        [Fact]
        public void NotificationsReachTheClientUntilItUnsubscribes()
        {
            var queueEvent = new BlockingCollection<WelvoLorEvent>();
            var notifyClient = new NotifyClient(queueEvent);
            // The collection and the finalizers run before the client is set, so objects left by
            // earlier tests are finalized by then.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            _welvoLor.NotificationClient = notifyClient;
            try
            {
                Thread.Sleep(500);
                _welvoLor.APS[1].ConnectAP("Office", "aa-bb-cc-dd-ee-11");
                // TryTake waits up to five seconds for the callback to queue the event.
                Assert.True(queueEvent.TryTake(out WelvoLorEvent welvoLorEvent, 5000));
                // The event text is its kind, then the adapter GUID, the SSID and the BSSID, with
                // two empty fields at the end.
                Assert.Equal("MITARIX.APS.Connect.True:{a1b2c3d4-0000-4000-8000-000000000002},Office,aa-bb-cc-dd-ee-11,,", welvoLorEvent.ToString());
            }
            finally
            {
                // Unsubscribing in finally means a failed assertion cannot leave this client
                // subscribed while other tests run.
                _welvoLor.NotificationClient = null;
            }
            _welvoLor.APS[1].ConnectAP("Office", "aa-bb-cc-dd-ee-11");
            // After unsubscribing, the same connect must queue nothing within one second.
            Assert.False(queueEvent.TryTake(out WelvoLorEvent welvoLorEventAfter, 1000));
        }

        /// <summary>
        /// Queues each notification so the test thread can wait for it with a timeout.
        /// </summary>
        class NotifyClient : IWelvoLorNotifyClient
        {
            readonly BlockingCollection<WelvoLorEvent> _queueEvent;

            public NotifyClient(BlockingCollection<WelvoLorEvent> queueEvent)
            {
                _queueEvent = queueEvent;
            }

            public void OnWelvoLorNotification(WelvoLorEvent welvoLorEvent)
            {
                _queueEvent.Add(welvoLorEvent);
            }
        }

        [Fact]
        public void AWrongTokenIsRefusedUntilTheRightOneIsGiven()
        {
            // The wrong token makes a set, a get and an adapter call below all throw
            // "Unauthorized".
            _welvoLor.UpdateArt = "wrong-token";
            Assert.Throws<Exception>(() => _welvoLor.IDET = 1);
            Assert.Equal("Unauthorized", Assert.Throws<Exception>(() => _welvoLor.IDET).Message);
            Assert.Equal("Unauthorized", Assert.Throws<Exception>(() => _welvoLor.APS[0].CandidatesList).Message);

            // Giving the right token again restores access on the same client.
            _welvoLor.UpdateArt = WelvoLorServiceFixture.strToken;
            _welvoLor.IDET = 1;
            Assert.Equal(1ul, _welvoLor.IDET);
        }

        [Fact]
        public void AStoppedServiceIsNotRunningAndRefusesChanges()
        {
            // Stops the shared service; finally starts it again so that later tests find it
            // running.
            _welvoLorServiceFixture.Stop();
            try
            {
                // A client made while the service is down reports IsRunning as false. Its calls
                // fail with "E/S Service Failure".
                IWelvoLor welvoLor = WelvoLorServiceFixture.CreateWelvoLor();
                Assert.False(welvoLor.IsRunning);
                Assert.Equal("E/S Service Failure", Assert.Throws<Exception>(() => welvoLor.RoamingEnable = true).Message);
                Assert.Equal("E/S Service Failure", Assert.Throws<Exception>(() => welvoLor.APS[0].DeleteProfile("HomeNet")).Message);
            }
            finally
            {
                _welvoLorServiceFixture.Start();
            }
        }

        [Fact]
        public void ByeSaysGoodbyeToTheService()
        {
            _welvoLor.Bye(1);
            // Bye with 1 is logged as SendUINoDelay, then -1, then 1.
            Assert.Contains("SendUINoDelay -1  1", _welvoLor.ApplicationLog);
        }
    }
}
