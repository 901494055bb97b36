/*
 * turns activity-log events into recommendations and carries out what the user picks. Each event's
 * ToString() is the key into a table read once from the program's resources, and the text, action
 * labels and action ids of a row line up by position; an unknown key yields no actions. Pages pick
 * events with GetActiveNotificationEventsNeedsUserAction and pass the id of the chosen button to
 * INotificationActionInfo_InvokeAction, while the check option of an access point selector event
 * writes or removes an automatic-connect attribute that ExistsAutomaticConnectConfigItem reads
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KillerAddIn;
using KillerService;
using KillerUserControls;
using ZenviRio;

namespace KillerUX
{
    /// <summary>
    /// the automatic-connect entries: for an access point selector event on an access point and interface, connect
    /// without asking; kept as configuration attributes of the service
    /// </summary>
    public static class AutomaticConfigurationItem
    {
        /// <summary>
        /// one attribute name per combination of the four values, so a check for one access point
        /// and interface never touches another; event 5, type 2, name Home and interface g give
        /// AutomaticConnect|5|2|Home|g.
        /// </summary>
        static string GetAttributeName(int iEventID, int iEventType, string strName, string strInterfaceGUID)
        {
            return "AutomaticConnect|" + iEventID + "|" + iEventType + "|" + strName + "|" + strInterfaceGUID;
        }

        /// <summary>
        /// true only when the read succeeds and the stored value reads as true; a missing attribute
        /// gives false.
        /// </summary>
        public static bool ExistsAutomaticConnectConfigItem(IKillerNetworkService killerNetworkService, int iEventID, int iEventType, string strName, string strInterfaceGUID)
        {
            bool bExists;
            return killerNetworkService.ConfigurationManager.GetConfigurationAttribute(GetAttributeName(iEventID, iEventType, strName, strInterfaceGUID), out bExists) && bExists;
        }

        public static bool SetAutomaticConnectConfigItem(IKillerNetworkService killerNetworkService, IKillerAPSelectorAccessPointEventActivityLogEvent activityLogEvent, bool bExists)
        {
            // id and type are cast to int so the name matches the one
            // ExistsAutomaticConnectConfigItem builds from its int parameters.
            string strAttributeName = GetAttributeName((int)activityLogEvent.EventID, (int)activityLogEvent.EventType, activityLogEvent.Name, activityLogEvent.InterfaceGUID);
            // a checked option stores 1 and an unchecked one deletes the attribute instead of
            // storing 0; the result is the configuration manager's success flag.
            return bExists ? killerNetworkService.ConfigurationManager.SetConfigurationAttribute(strAttributeName, 1) : killerNetworkService.ConfigurationManager.RemoveConfigurationAttribute(strAttributeName);
        }
    }

    /// <summary>
    /// the recommendations for the events of the activity log, from the table in the program's resources
    /// (a row an event: "EventID|EventType", text, actions, their ids, check option, separated by tabs), and their actions
    /// </summary>
    public static class NotificationsControlLogic
    {
        public const int ACTION_CONNECT_ACCESSPOINT = 1;
        public const int ACTION_SETTINGS = 2;
        public const int ACTION_START_DRIVER = 3;
        public const int ACTION_SET_BANDWIDTH_LIMITS = 4;

        /// <summary>
        /// built on first use and kept for the life of the process, keyed by each row's first
        /// column.
        /// </summary>
        static Dictionary<string, string[]> _dictRecommendation = null;

        static string[] GetRecommendation(string strEventKey)
        {
            if (null == _dictRecommendation)
            {
                // rows are split on newlines with blank ones dropped, and a trailing carriage
                // return is trimmed so Windows line ends leave the last column clean; a repeated
                // first column makes ToDictionary throw, and a row with fewer than five columns
                // throws when a later column is read.
                _dictRecommendation = ZenviRio.Properties.Resources.ResourceManager.GetString("Recommendations")
                    .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.TrimEnd('\r').Split('\t'))
                    .ToDictionary(x => x[0]);
            }
            string[] strArrayRecommendation;
            // an unknown event gets its key as the text and empty action, id and check columns,
            // which means it needs no user action.
            return _dictRecommendation.TryGetValue(strEventKey, out strArrayRecommendation) ? strArrayRecommendation : new[] { strEventKey, "", "", "", "" };
        }

        static string[] Split(string strList)
        {
            // empty pieces are dropped, so an empty column yields no entries and A;;B yields A and
            // B; the text and id columns must keep the same count and order for buttons to match
            // their actions.
            return strList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string GetRecommendationText(string strEventKey)
        {
            return GetRecommendation(strEventKey)[1];
        }

        public static string[] GetRecommendationActionText(string strEventKey)
        {
            return Split(GetRecommendation(strEventKey)[2]);
        }

        public static int[] GetRecommendationActionActionID(string strEventKey)
        {
            // each id must be a decimal integer, since int.Parse throws FormatException otherwise.
            return Split(GetRecommendation(strEventKey)[3]).Select(int.Parse).ToArray();
        }

        public static string GetRecommendationActionCheckOptionText(string strEventKey)
        {
            return GetRecommendation(strEventKey)[4];
        }

        public static string GetRecommendationTextActionSettings()
        {
            return ZenviRio.Properties.Resources.ResourceManager.GetString("strRecommendationActionSettings");
        }

        public static int GetRecommendationActionActionIDSettings()
        {
            return ACTION_SETTINGS;
        }

        /// <summary>
        /// the events whose recommendation asks the user to act; with bLatestOnly, only the latest event of each kind
        /// </summary>
        public static List<IActivityLogEvent> GetActiveNotificationEventsNeedsUserAction(List<IActivityLogEvent> listActivityLogEvent, bool bLatestOnly)
        {
            // an event needs the user when its row lists at least one action.
            List<IActivityLogEvent> listNeedsUserAction = listActivityLogEvent.Where(x => GetRecommendationActionText(x.ToString()).Length > 0).ToList();
            if (bLatestOnly)
            {
                // GroupBy keeps groups in order of first appearance and Last takes each group's
                // final member in list order, so A1, B1, A2 become A2, B1; that is the latest only
                // when the list is in time order.
                listNeedsUserAction = listNeedsUserAction.GroupBy(x => x.ToString()).Select(x => x.Last()).ToList();
            }
            return listNeedsUserAction;
        }

        /// <summary>
        /// carries out an action of a recommendation for an event
        /// </summary>
        public static bool INotificationActionInfo_InvokeAction(IKillerNetworkService killerNetworkService, int iActionID, int iButtonIndex, IActivityLogEvent activityLogEvent, IKillerAddInHost killerAddInHost)
        {
            switch (iActionID)
            {
                case ACTION_CONNECT_ACCESSPOINT:
                    // only access point selector events carry the SSID and interface needed to
                    // connect; any other event, or a failed read of the scan list, gives false.
                    var apSelectorEvent = activityLogEvent as IKillerAPSelectorAccessPointEventActivityLogEvent;
                    List<IAccessPointInfo> listAccessPointInfo;
                    if (null == apSelectorEvent || !killerNetworkService.NetworkManager.GetAvailableAccessPointList(out listAccessPointInfo))
                    {
                        return false;
                    }
                    // of the access points broadcasting the event's name, the one with the highest
                    // score is taken; none in range leaves null and the result false.
                    IAccessPointInfo accessPointInfo = listAccessPointInfo.Where(x => x.SSID == apSelectorEvent.Name).OrderByDescending(x => x.Score).FirstOrDefault();
                    return null != accessPointInfo && killerNetworkService.NetworkManager.ConnectToAccessPoint(accessPointInfo, null, apSelectorEvent.InterfaceGUID);
                case ACTION_SETTINGS:
                    // the settings and bandwidth-limit actions only open a page (the Dashboard
                    // holds the limit controls) and report success.
                    killerAddInHost.ShowPage(PageNumbers.Settings);
                    return true;
                case ACTION_START_DRIVER:
                    return killerNetworkService.ConfigurationManager.SetRunDriver(true);
                case ACTION_SET_BANDWIDTH_LIMITS:
                    killerAddInHost.ShowPage(PageNumbers.Dashboard);
                    return true;
                // an id the table lists but this switch lacks does nothing and reports failure.
                default:
                    return false;
            }
        }

        /// <summary>
        /// the check option of a notification records or removes the automatic-connect entry of its event
        /// </summary>
        public static void INotificationActionInfo_CheckChanged(IKillerNetworkService killerNetworkService, INotificationActionInfo notificationActionInfo, int iSource, IKillerAddInHost killerAddInHost)
        {
            // other kinds of event ignore the check option.
            var apSelectorEvent = notificationActionInfo.Data as IKillerAPSelectorAccessPointEventActivityLogEvent;
            if (null != apSelectorEvent)
            {
                AutomaticConfigurationItem.SetAutomaticConnectConfigItem(killerNetworkService, apSelectorEvent, notificationActionInfo.Checked);
            }
        }

        /// <summary>
        /// carries out the action of each button clicked
        /// </summary>
        public static void INotificationActionInfo_ButtonClicked(IKillerNetworkService killerNetworkService, INotificationActionInfo notificationActionInfo, NotificationAction_Severity notificationAction_Severity, int iSource, IKillerAddInHost killerAddInHost)
        {
            // flags and ids pair by index and the loop stops at the shorter array, so a flag
            // without an id is ignored; each action's result is dropped.
            for (int i = 0; i < notificationActionInfo.ButtonClicked.Length && i < notificationActionInfo.ActionIDs.Length; i++)
            {
                if (notificationActionInfo.ButtonClicked[i])
                {
                    INotificationActionInfo_InvokeAction(killerNetworkService, notificationActionInfo.ActionIDs[i], i, notificationActionInfo.Data as IActivityLogEvent, killerAddInHost);
                }
            }
        }
    }
}
