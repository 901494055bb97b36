using System.Runtime.InteropServices;

namespace MibeNo
{
    [TypeIdentifier("A347736C-22E1-4E25-ADBC-76349A368F74", "MibeNo.DynamicBandwidthServiceMode")]
    public enum DynamicBandwidthServiceMode
    {
        DYNAMICBANDWIDTHSERVICEMODE_OFF = 0,
        DYNAMICBANDWIDTHSERVICEMODE_ON = 1
    }
}
