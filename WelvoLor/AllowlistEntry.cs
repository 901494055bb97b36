/*
 * Immutable pair of an SSID and a BSSID string, both fixed when the object is constructed.
 */
namespace WelvoLor
{
    public class AllowlistEntry
    {
        public AllowlistEntry(string ssid_, string bssid_)
        {
            ssid = ssid_;
            bssid = bssid_;
        }

        public string ssid { get; }
        public string bssid { get; }
    }
}
