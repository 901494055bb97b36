/*
 * Keeps the program's UI settings as values under one key of the current user's registry hive.
 * SettingsManager hands out one shared KillerSettings object and makes a new one, with a fresh
 * cache, when asked for uncached settings or after ClearCachedSettings. KillerSettings reads each
 * named value from the registry on its first Get and keeps it in a dictionary. Set writes the
 * registry first and then the cache, so later Gets return the written value without reading again.
 * A value missing from the registry comes back as the getter's default, and that default is cached
 * too.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace KillerService
{
    /// <summary>
    /// the program's own UI settings, kept in the registry under HKCU\Software\Killer Networking\Killer
    /// </summary>
    class SettingsManager : ISettingsManager
    {
        /// <summary>
        /// guards only the swap of _killerSettings; each settings object locks its own dictionary
        /// </summary>
        readonly object _oLock = new object();
        KillerSettings _killerSettings = null;

        /// <summary>
        /// the settings as read before, or read anew
        /// </summary>
        public IKillerSettings GetKillerSettings(bool bCached = true)
        {
            lock (_oLock)
            {
                if (!bCached || null == _killerSettings)
                {
                    // a new object starts with an empty cache, so every setting is read from the
                    // registry again on first use; callers still holding the old object keep its
                    // old cached values
                    _killerSettings = new KillerSettings();
                }
                return _killerSettings;
            }
        }

        public void ClearCachedSettings()
        {
            lock (_oLock)
            {
                // the next GetKillerSettings builds a new object even when bCached is true
                _killerSettings = null;
            }
        }
    }

    /// <summary>
    /// each setting is read from the registry once, and written through to it
    /// </summary>
    class KillerSettings : IKillerSettings
    {
        internal const string strRegistryKey = @"Software\Killer Networking\Killer";
        /// <summary>
        /// each network gets its own registry value, named by this prefix followed by the network
        /// string
        /// </summary>
        const string strNumberTimesDisplayedUserNeedsBandwidthValuesPrefix = "NumberTimesDisplayedUserNeedsBandwidthValues_";

        /// <summary>
        /// setting name to the value already read or written; it is also the lock object that keeps
        /// Get and Set from interleaving
        /// </summary>
        readonly Dictionary<string, object> _dictionaryValue = new Dictionary<string, object>();

        T Get<T>(string strName, T tDefault)
        {
            lock (_dictionaryValue)
            {
                object oValue;
                if (!_dictionaryValue.TryGetValue(strName, out oValue))
                {
                    // OpenSubKey opens read-only and gives null when the key does not exist, which
                    // leads to the default below
                    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(strRegistryKey))
                    {
                        oValue = null == registryKey ? null : registryKey.GetValue(strName);
                    }
                    // registry values come back in their stored type, such as int for a DWORD;
                    // ChangeType turns them into T, so a bool stored as 1 reads as true, and a
                    // value that cannot convert throws here before anything is cached
                    oValue = null == oValue ? tDefault : Convert.ChangeType(oValue, typeof(T));
                    // the default is cached as well, so a value that appears in the registry later
                    // is not seen by this object
                    _dictionaryValue[strName] = oValue;
                }
                return (T)oValue;
            }
        }

        void Set<T>(string strName, T tValue)
        {
            lock (_dictionaryValue)
            {
                // CreateSubKey opens the key writable and creates it when absent
                using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(strRegistryKey))
                {
                    // a bool is stored as the integer 0 or 1, which Get turns back into a bool
                    // through ChangeType
                    registryKey.SetValue(strName, typeof(T) == typeof(bool) ? Convert.ToInt32(tValue) : (object)tValue);
                }
                // the cache is updated only after the registry write returned, so a throwing write
                // leaves the cached value as it was
                _dictionaryValue[strName] = tValue;
            }
        }

        public bool DomainNoRulePinned
        {
            get { return Get("DomainNoRulePinned", false); }
            set { Set("DomainNoRulePinned", value); }
        }

        public bool ShowAllApplicationsDomains
        {
            get { return Get("ShowAllApplicationsDomains", false); }
            set { Set("ShowAllApplicationsDomains", value); }
        }

        public bool SortAscending
        {
            get { return Get("SortAscending", true); }
            set { Set("SortAscending", value); }
        }

        public int SortColumnNumber
        {
            get { return Get("SortColumnNumber", 0); }
            set { Set("SortColumnNumber", value); }
        }

        public int DisplayItemLifeTimeCleanupDelay
        {
            get { return Get("DisplayItemLifeTimeCleanupDelay", 30); }
            set { Set("DisplayItemLifeTimeCleanupDelay", value); }
        }

        public int MaxNumberTimesToDisplayUserNeedsBandwidthValues
        {
            // has no setter, so this class only ever reads this value, falling back to 3
            get { return Get("MaxNumberTimesToDisplayUserNeedsBandwidthValues", 3); }
        }

        public int GetNumberTimesDisplayedUserNeedsBandwidthValues(string strNetwork)
        {
            return Get(strNumberTimesDisplayedUserNeedsBandwidthValuesPrefix + strNetwork, 0);
        }

        public void SetNumberTimesDisplayedUserNeedsBandwidthValues(string strNetwork, int iTimes)
        {
            Set(strNumberTimesDisplayedUserNeedsBandwidthValuesPrefix + strNetwork, iTimes);
        }

        public int NumberTimesDisplayedMultiInterfaceNotificationOnEnable
        {
            get { return Get("NumberTimesDisplayedMultiInterfaceNotificationOnEnable", 0); }
            set { Set("NumberTimesDisplayedMultiInterfaceNotificationOnEnable", value); }
        }

        public int NumberTimesDisplayedMultiInterfaceNotificationOnPriorityChange
        {
            get { return Get("NumberTimesDisplayedMultiInterfaceNotificationOnPriorityChange", 0); }
            set { Set("NumberTimesDisplayedMultiInterfaceNotificationOnPriorityChange", value); }
        }

        /// <summary>
        /// read-only here as well, with false when the registry has no value
        /// </summary>
        public bool ProcessesPrefixedWithOther
        {
            get { return Get("ProcessesPrefixedWithOther", false); }
        }

        public bool AutomaticPriorityMapping
        {
            get { return Get("AutomaticPriorityMapping", false); }
            set { Set("AutomaticPriorityMapping", value); }
        }

        public string BrowserProcessesList
        {
            // read-only; an empty string when the registry has no value
            get { return Get("BrowserProcessesList", ""); }
        }
    }
}
