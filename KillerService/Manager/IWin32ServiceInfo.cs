/*
 * Settable record of a Win32 service's name, display name, description, type and state.
 */
using MibeNo;


namespace KillerService {
	public interface IWin32ServiceInfo {
		string Name { get; set; }

		string DisplayName { get; set; }

		string Description { get; set; }

		ServiceType ServiceType { get; set; }

		ServiceState ServiceState { get; set; }
	}
}
