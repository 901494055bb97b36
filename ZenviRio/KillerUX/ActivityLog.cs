using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace KillerUX
{
    /// <summary>
    /// an event of the killer network service's activity log
    /// </summary>
    public interface IActivityLogEvent
    {
        long EventID { get; }
        long EventType { get; }
        string EventParameters { get; }
    }

    /// <summary>
    /// an event of the access point selector: the access point it is about and the interface that sees it
    /// </summary>
    public interface IKillerAPSelectorAccessPointEventActivityLogEvent : IActivityLogEvent
    {
        string Name { get; }
        string InterfaceGUID { get; }
    }

    /// <summary>
    /// an entry of the service's event log: the event id, the category as the event type, and the parameters as the message;
    /// two events are the same entry when their index is
    /// </summary>
    public class ActivityLogEvent : IActivityLogEvent
    {
        public int Index { get; private set; }
        public long EventID { get; private set; }
        public long EventType { get; private set; }
        public string EventParameters { get; private set; }
        public DateTime TimeGenerated { get; private set; }

        public ActivityLogEvent(int iIndex, long lEventID, long lEventType, string strEventParameters, DateTime dateTimeGenerated)
        {
            Index = iIndex;
            EventID = lEventID;
            EventType = lEventType;
            EventParameters = strEventParameters;
            TimeGenerated = dateTimeGenerated;
        }

        /// <summary>
        /// the key of the event's recommendation: "EventID|EventType"
        /// </summary>
        public override string ToString()
        {
            // e.g. event 205 of category 3 gives "205|3"; NotificationsControlLogic looks up
            // recommendations by this key.
            return EventID + "|" + EventType;
        }

        /// <summary>
        /// two events are equal only when both the index and the time generated match; the hash
        /// uses the index alone, which equal events always share.
        /// </summary>
        public override bool Equals(object obj)
        {
            var activityLogEvent = obj as ActivityLogEvent;
            return null != activityLogEvent && activityLogEvent.Index == Index && activityLogEvent.TimeGenerated == TimeGenerated;
        }

        public override int GetHashCode()
        {
            return Index;
        }
    }

    /// <summary>
    /// the access point selector's events have the parameters "access point name|interface GUID"
    /// </summary>
    public class KillerAPSelectorAccessPointEventActivityLogEvent : ActivityLogEvent, IKillerAPSelectorAccessPointEventActivityLogEvent
    {
        internal const long EVENTID_APSELECTOR = 205;

        public string Name { get; private set; }
        public string InterfaceGUID { get; private set; }

        public KillerAPSelectorAccessPointEventActivityLogEvent(int iIndex, long lEventID, long lEventType, string strEventParameters, DateTime dateTimeGenerated)
            : base(iIndex, lEventID, lEventType, strEventParameters, dateTimeGenerated)
        {
            // a null parameter string reads as empty; "a|b" gives the name "a" and the interface
            // "b", "a" gives an empty interface, and fields after the second are dropped.
            string[] strArrayParameter = (strEventParameters ?? "").Split('|');
            Name = strArrayParameter[0];
            InterfaceGUID = strArrayParameter.Length > 1 ? strArrayParameter[1] : "";
        }
    }

    /// <summary>
    /// the activity log of the killer network service: the entries its source writes to the event log, polled for new ones
    /// </summary>
    public class ActivityLog
    {
        internal const string strEventLogName = "Application";
        internal const string strEventSource = "Killer Network Service";

        public static ActivityLog Default { get; } = new ActivityLog();

        readonly object _oLock = new object();
        Timer _timerPoll = null;
        int _iPollingIntervalSeconds = 1;
        int _iLastIndex = -1;
        List<IActivityLogEvent> _listActivityLogEvent = new List<IActivityLogEvent>();

        /// the number of new events
        public event EventHandler<int> NewActivity;

        /// <summary>
        /// takes effect at once, with the next poll one new interval from now. 0 polls once and
        /// then stops; -1 or less makes the timer throw, and above 2147483 the milliseconds
        /// overflow.
        /// </summary>
        public void SetPollingIntervalSeconds(int iSeconds)
        {
            lock (_oLock)
            {
                _iPollingIntervalSeconds = iSeconds;
                if (null != _timerPoll)
                {
                    _timerPoll.Change(iSeconds * 1000, iSeconds * 1000);
                }
            }
        }

        /// <summary>
        /// the first poll runs at once on a thread-pool thread; a second Start while running does
        /// nothing.
        /// </summary>
        public void Start()
        {
            lock (_oLock)
            {
                if (null == _timerPoll)
                {
                    _timerPoll = new Timer(x => Poll(), null, 0, _iPollingIntervalSeconds * 1000);
                }
            }
        }

        /// <summary>
        /// disposing does not wait for a poll already running, which can still raise NewActivity
        /// after Stop returns.
        /// </summary>
        public void Stop()
        {
            lock (_oLock)
            {
                if (null != _timerPoll)
                {
                    _timerPoll.Dispose();
                    _timerPoll = null;
                }
            }
        }

        /// <summary>
        /// a copy, so callers can enumerate it while a poll replaces the list.
        /// </summary>
        public List<IActivityLogEvent> GetActivities()
        {
            lock (_oLock)
            {
                return _listActivityLogEvent.ToList();
            }
        }

        /// <summary>
        /// reads the service's entries and reports those that are new since the last poll
        /// </summary>
        internal void Poll()
        {
            List<IActivityLogEvent> listActivityLogEvent;
            int iNew;
            lock (_oLock)
            {
                try
                {
                    listActivityLogEvent = new List<IActivityLogEvent>();
                    // every poll reads the whole log and keeps only this source's entries.
                    using (var eventLog = new EventLog(strEventLogName))
                    {
                        foreach (EventLogEntry eventLogEntry in eventLog.Entries)
                        {
                            if (eventLogEntry.Source == strEventSource)
                            {
                                // the subclass is chosen by the event id, so every entry is an
                                // ActivityLogEvent and the casts below hold.
                                listActivityLogEvent.Add(KillerAPSelectorAccessPointEventActivityLogEvent.EVENTID_APSELECTOR == eventLogEntry.InstanceId
                                    ? new KillerAPSelectorAccessPointEventActivityLogEvent(eventLogEntry.Index, eventLogEntry.InstanceId, eventLogEntry.CategoryNumber, eventLogEntry.Message, eventLogEntry.TimeGenerated)
                                    : new ActivityLogEvent(eventLogEntry.Index, eventLogEntry.InstanceId, eventLogEntry.CategoryNumber, eventLogEntry.Message, eventLogEntry.TimeGenerated));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // a failed read keeps the previous list and last index and raises nothing.
                    return;
                }
                // counted against the previous last index before it moves: from -1 the first poll
                // counts every entry; with 10 to 12 seen, a poll finding 10 to 14 counts 2. An
                // entry whose index is not above the old maximum, as after the log is cleared, is
                // not counted.
                iNew = listActivityLogEvent.Count(x => ((ActivityLogEvent)x).Index > _iLastIndex);
                // an empty read keeps the previous last index, since Max would throw on an empty
                // sequence.
                _iLastIndex = listActivityLogEvent.Select(x => ((ActivityLogEvent)x).Index).DefaultIfEmpty(_iLastIndex).Max();
                _listActivityLogEvent = listActivityLogEvent;
            }
            // raised outside the lock on the timer's thread, so a UI handler must marshal to its
            // own thread, and a handler that waits on a thread calling GetActivities does not
            // deadlock.
            if (iNew > 0)
            {
                NewActivity?.Invoke(this, iNew);
            }
        }
    }
}
