/*
 * Read-only view of a Wi-Fi interface: its description, its state and a Dump method returning a
 * string.
 */
using MibeNo;


namespace KillerService {
	public interface IWifiNetworkInterfaceInfo {
		string Description { get; }

		WifiInterfaceState WifiInterfaceState { get; }

		string Dump();
	}
}
