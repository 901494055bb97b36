/*
 * Service states numbered from 1: STOPPED is 1 and each following member adds one, so RUNNING is 4
 * and PAUSED is 7.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    public enum ServiceState
    {
        SERVICESTATE_STOPPED = 1,
        SERVICESTATE_START_PENDING,
        SERVICESTATE_STOP_PENDING,
        SERVICESTATE_RUNNING,
        SERVICESTATE_CONTINUE_PENDING,
        SERVICESTATE_PAUSE_PENDING,
        SERVICESTATE_PAUSED
    }
}
