/*
 * Manual off (0) and manual on (1) states for group boost.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    public enum GroupBoostState
    {
        GROUPBOOSTSTATE_MANUAL_OFF = 0,
        GROUPBOOSTSTATE_MANUAL_ON = 1
    }
}
