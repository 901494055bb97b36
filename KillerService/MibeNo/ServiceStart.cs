using System.Runtime.InteropServices;

namespace MibeNo
{
    /// <summary>
    /// Implicit values 0 to 4 follow declaration order. Inserting, removing or reordering members
    /// shifts the numbers.
    /// </summary>
    public enum ServiceStart
    {
        SERVICESTART_BOOT,  /* device driver started by the system loader. This value is valid only for driver services. */
        SERVICESTART_SYSTEM,    /* device driver started by the IspInitSystem function. This value is valid only for driver services. */
        SERVICESTART_AUTO,  /* service to be started automatically by the service control manager during system startup. */
        SERVICESTART_DEMAND,    /* service to be started by the service control manager when a process calls the StartService function. */
        SERVICESTART_DISABLED   /* service that cannot be started. Attempts to start the service result in the error code ERROR_SERVICE_DISABLED. */
    }
}
