using System.Runtime.InteropServices;

namespace MibeNo
{
    [TypeIdentifier("A347736C-22E1-4E25-ADBC-76349A368F74", "MibeNo.GroupBoostState")]
    public enum GroupBoostState
    {
        GROUPBOOSTSTATE_MANUAL_OFF = 0,
        GROUPBOOSTSTATE_MANUAL_ON = 1
    }
}
