using System.Runtime.InteropServices;

namespace MibeNo
{
    [TypeIdentifier("A347736C-22E1-4E25-ADBC-76349A368F74", "MibeNo.RunSpeedTestOnNetworkConnectType")]
    public enum RunSpeedTestOnNetworkConnectType
    {
        RUNSPEEDTESTONNETWORKCONNECTTYPE_NEVER = 0,
        RUNSPEEDTESTONNETWORKCONNECTTYPE_DOWNLOAD = 1,
        RUNSPEEDTESTONNETWORKCONNECTTYPE_UPLOAD = 2,
        RUNSPEEDTESTONNETWORKCONNECTTYPE_DOWNLOAD_UPLOAD = 3
    }
}
