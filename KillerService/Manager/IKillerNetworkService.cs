/*
 * Root contract that exposes each manager as a read-only property. It adds the Initialize and
 * Shutdown lifecycle calls, connection and version-mismatch checks, a version query and an event
 * raised for connection state changes.
 */
using System;

namespace KillerService
{
    public interface IKillerNetworkService
    {
        ICategoriesManager CategoriesManager { get; }
        IConfigurationFileManager ConfigurationFileManager { get; }
        IConfigurationManager ConfigurationManager { get; }
        INetworkManager NetworkManager { get; }
        IRulesManager RulesManager { get; }
        IServiceManager ServiceManager { get; }
        ISettingsManager SettingsManager { get; }
        IMultiInterfaceManager MultiInterfaceManager { get; }
        IActivityManager ActivityManager { get; }
        IGroupBoostManager GroupBoostManager { get; }
        IGlobalManager GlobalManager { get; }

        bool Initialize();
        void Shutdown();
        bool ServiceConnected();
        bool ServiceVersionMismatch();

        event EventHandler<ServiceConnectionStateEventArgs> ServiceConnectionChangedState;

        /// <summary>
        /// Returns the major and minor versions as two ints through out parameters, with the bool
        /// as status.
        /// </summary>
        bool GetVersion(out int iVersionMajor, out int iVersionMinor);
    }
}
