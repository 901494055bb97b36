/*
 * Contract for getting Killer settings, with a cache that callers can clear.
 */
namespace KillerService {
	public interface ISettingsManager {
		/// <summary>
		/// bCached defaults to true when the caller omits it.
		/// </summary>
		IKillerSettings GetKillerSettings(bool bCached = true);

		void ClearCachedSettings();

	}
}
