/*
 * Describes a service action by name, with a ServiceState and a Wait flag.
 */
using MibeNo;


namespace KillerService {
	public interface IServiceActionInfo {
		string Name { get; set; }

		ServiceState ServiceState { get; set; }

		bool Wait { get; set; }
	}
}
