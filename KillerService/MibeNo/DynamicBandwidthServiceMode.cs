/*
 * Off (0) and on (1) values for dynamic bandwidth service mode.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    public enum DynamicBandwidthServiceMode
    {
        DYNAMICBANDWIDTHSERVICEMODE_OFF = 0,
        DYNAMICBANDWIDTHSERVICEMODE_ON = 1
    }
}
