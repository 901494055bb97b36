/*
 * Numbers the radio bands an access point can use, with 0 meaning unknown.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    public enum APBand
    {
        APBAND_UNKNOWN = 0,
        APBAND_2_4GHZ = 1,
        APBAND_5GHZ = 2,
        APBAND_6GHZ = 3
    }
}
