using System.Runtime.InteropServices;

namespace MibeNo
{
    [TypeIdentifier("A347736C-22E1-4E25-ADBC-76349A368F74", "MibeNo.WirelessLinkMode")]
    public enum WirelessLinkMode
    {
        WIRELESSLINKMODE_STATION = 1,
        WIRELESSLINKMODE_IBSS_ADHOC_WFD = 2,
    }
}
