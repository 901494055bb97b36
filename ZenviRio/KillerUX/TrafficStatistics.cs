/*
 * keeps a sliding window of total traffic rates. The shared Default instance gets the service and
 * window length from Initialize, and Start turns on the service's rate tracking and a thread-pool
 * timer that calls Sample each second, both of which Stop undoes. Sample sums the up and down
 * rates of the process and domain list into one sample and drops the oldest beyond the window,
 * while GetSamples hands out a copy; the lock guards the queue and the timer field between the
 * timer thread and callers such as the dashboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using KillerService;

namespace KillerUX
{
    /// <summary>
    /// a second of traffic: the rates of all active applications together, in bytes per second
    /// </summary>
    public class TrafficSample
    {
        public DateTime Time { get; private set; }
        public long RateUp { get; private set; }
        public long RateDown { get; private set; }

        public TrafficSample(DateTime dateTime, long lRateUp, long lRateDown)
        {
            Time = dateTime;
            RateUp = lRateUp;
            RateDown = lRateDown;
        }
    }

    /// <summary>
    /// while started, samples once a second the rates the service reports for the active applications, and keeps the last ones
    /// </summary>
    public class TrafficStatistics
    {
        /// <summary>
        /// DefaultDispose replaces this with a fresh instance, so a reference kept from before
        /// still points at the stopped one.
        /// </summary>
        static TrafficStatistics _trafficStatistics = new TrafficStatistics();

        public static TrafficStatistics Default
        {
            get { return _trafficStatistics; }
        }

        readonly object _oLock = new object();
        readonly Queue<TrafficSample> _queueTrafficSample = new Queue<TrafficSample>();
        IKillerNetworkService _killerNetworkService = null;
        /// <summary>
        /// window length in samples, one a second, so 3600 keeps an hour; Initialize overrides it.
        /// </summary>
        int _iSeconds = 3600;
        Timer _timerSample = null;

        public void Initialize(IKillerNetworkService killerNetworkService, int iSeconds)
        {
            _killerNetworkService = killerNetworkService;
            _iSeconds = iSeconds;
        }

        public void Start()
        {
            lock (_oLock)
            {
                // a second Start does nothing while running, and Start before Initialize does
                // nothing.
                if (null == _timerSample && null != _killerNetworkService)
                {
                    _killerNetworkService.RulesManager.EnableRateTracking = true;
                    // due time 0 takes the first sample at once, then one every 1000 ms on a
                    // thread-pool thread.
                    _timerSample = new Timer(x => Sample(), null, 0, 1000);
                }
            }
        }

        public void Stop()
        {
            lock (_oLock)
            {
                if (null != _timerSample)
                {
                    _timerSample.Dispose();
                    _timerSample = null;
                    // tracking is switched off only when this instance had a timer running, that
                    // is, only after its own Start.
                    _killerNetworkService.RulesManager.EnableRateTracking = false;
                }
            }
        }

        public static void DefaultDispose()
        {
            _trafficStatistics.Stop();
            // the new instance has no service and no samples, so Start does nothing on it until
            // Initialize is called again.
            _trafficStatistics = new TrafficStatistics();
        }

        public List<TrafficSample> GetSamples()
        {
            lock (_oLock)
            {
                // copied under the lock so the caller can enumerate while the timer keeps adding.
                return _queueTrafficSample.ToList();
            }
        }

        internal void Sample()
        {
            List<IProcessDomainInfo> listProcessDomainInfo;
            // the list is read outside the lock so a slow service call doesn't hold up GetSamples;
            // a failed read adds no sample.
            if (!_killerNetworkService.RulesManager.GetProcessDomainlist(true, out listProcessDomainInfo))
            {
                return;
            }
            lock (_oLock)
            {
                _queueTrafficSample.Enqueue(new TrafficSample(DateTime.Now, listProcessDomainInfo.Sum(x => x.BandwidthUp.Rate), listProcessDomainInfo.Sum(x => x.BandwidthDown.Rate)));
                // with a window of 3600, the 3601st sample pushes out the oldest; a window of 0 or
                // less leaves the queue empty after every sample.
                while (_queueTrafficSample.Count > _iSeconds)
                {
                    _queueTrafficSample.Dequeue();
                }
            }
        }
    }
}
