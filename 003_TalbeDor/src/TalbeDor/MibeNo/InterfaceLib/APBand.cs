using System.Runtime.InteropServices;

namespace MibeNo
{
    [TypeIdentifier("A347736C-22E1-4E25-ADBC-76349A368F74", "MibeNo.APBand")]
    public enum APBand
    {
        APBAND_UNKNOWN = 0,
        APBAND_2_4GHZ = 1,
        APBAND_5GHZ = 2,
        APBAND_6GHZ = 3
    }
}
