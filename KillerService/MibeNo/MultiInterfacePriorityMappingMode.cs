/*
 * Two mapping modes with implicit values: MANUAL is 0 and AUTO is 1.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    public enum MultiInterfacePriorityMappingMode
    {
        MULTIINTERFACEPRIORITYMAPPINGMODE_MANUAL,
        MULTIINTERFACEPRIORITYMAPPINGMODE_AUTO
    }
}
