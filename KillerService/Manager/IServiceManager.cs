/*
 * Contract for reading driver state and listing Win32 services; each call returns a bool and fills
 * an out parameter.
 */
using MibeNo;
using System.Collections.Generic;


namespace KillerService {
	public interface IServiceManager {
		bool GetDriverState(out ServiceState eDriverState);

		bool GetWin32ServiceList(bool bOnlyActive, out List<IWin32ServiceInfo> listWin32ServiceInfo);
	}
}
