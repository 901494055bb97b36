// Stand-in for WinRT's Windows.Services.Store (the Microsoft Store, Windows only), with the members the program calls.
// No store can be reached here: it answers that no update is available, and so nothing is downloaded or installed.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.Services.Store
{
    /// <summary>
    /// an update of the app's package
    /// </summary>
    public sealed class StorePackageUpdate
    {
    }

    public sealed class StoreContext
    {
        static readonly StoreContext _storeContext = new StoreContext();

        public static StoreContext GetDefault()
        {
            return _storeContext;
        }

        public bool CanSilentlyDownloadStorePackageUpdates
        {
            get { return false; }
        }

        public Task<IReadOnlyList<StorePackageUpdate>> GetAppAndOptionalStorePackageUpdatesAsync()
        {
            return Task.FromResult<IReadOnlyList<StorePackageUpdate>>(new List<StorePackageUpdate>());
        }

        public Task TrySilentDownloadAndInstallStorePackageUpdatesAsync(IEnumerable<StorePackageUpdate> storePackageUpdates)
        {
            return Task.FromResult(0);
        }

        public Task RequestDownloadAndInstallStorePackageUpdatesAsync(IEnumerable<StorePackageUpdate> storePackageUpdates)
        {
            return Task.FromResult(0);
        }
    }
}
