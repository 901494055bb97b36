/*
 * Values start at 1, so a zero-initialized WirelessLinkMode matches no named member.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    public enum WirelessLinkMode
    {
        WIRELESSLINKMODE_STATION = 1,
        WIRELESSLINKMODE_IBSS_ADHOC_WFD = 2,
    }
}
