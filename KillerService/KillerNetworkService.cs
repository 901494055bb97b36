/*
 * Gives callers one object that reaches the killer network service. The factory returns a new
 * instance. Its constructor builds eleven manager objects once and exposes them as properties. The
 * connection methods and the connection-state event all pass straight through to the static
 * BWCServiceController. Because every call goes through that static controller, all instances made
 * by the factory reach the same calls and the same event.
 */
using System;

namespace KillerService
{
    /// <summary>
    /// creates the client of the killer network service; it connects on Initialize
    /// </summary>
    public static class KillerNetworkServiceFactory
    {
        /// <summary>
        /// Each call builds a fresh KillerNetworkService with its own set of managers and caches
        /// nothing, so a caller that wants one shared object must keep the one it gets.
        /// </summary>
        public static IKillerNetworkService CreateService()
        {
            return new KillerNetworkService();
        }
    }

    /// <summary>
    /// the client of the killer network service as its callers see it: the connection and the managers,
    /// each handing on to BWCServiceController
    /// </summary>
    class KillerNetworkService : IKillerNetworkService
    {
        public ICategoriesManager CategoriesManager { get; private set; }
        public IConfigurationFileManager ConfigurationFileManager { get; private set; }
        public IConfigurationManager ConfigurationManager { get; private set; }
        public INetworkManager NetworkManager { get; private set; }
        public IRulesManager RulesManager { get; private set; }
        public IServiceManager ServiceManager { get; private set; }
        public ISettingsManager SettingsManager { get; private set; }
        public IMultiInterfaceManager MultiInterfaceManager { get; private set; }
        public IActivityManager ActivityManager { get; private set; }
        public IGroupBoostManager GroupBoostManager { get; private set; }
        public IGlobalManager GlobalManager { get; private set; }

        /// <summary>
        /// The managers are assigned only here, and the private setters keep callers from replacing
        /// them later.
        /// </summary>
        public KillerNetworkService()
        {
            CategoriesManager = new CategoriesManager();
            ConfigurationFileManager = new ConfigurationFileManager();
            ConfigurationManager = new ConfigurationManager();
            NetworkManager = new NetworkManager();
            RulesManager = new RulesManager();
            ServiceManager = new ServiceManager();
            SettingsManager = new SettingsManager();
            MultiInterfaceManager = new MultiInterfaceManager();
            ActivityManager = new ActivityManager();
            GroupBoostManager = new GroupBoostManager();
            GlobalManager = new GlobalManager();
        }

        /// <summary>
        /// The controller's bool is returned unchanged; no retry or exception handling happens at
        /// this level.
        /// </summary>
        public bool Initialize()
        {
            return BWCServiceController.Initialize();
        }

        public void Shutdown()
        {
            BWCServiceController.Shutdown();
        }

        public bool ServiceConnected()
        {
            return BWCServiceController.ServiceConnected();
        }

        public bool ServiceVersionMismatch()
        {
            return BWCServiceController.ServiceVersionMismatch();
        }

        /// <summary>
        /// The accessors add to and remove from the controller's static event. A handler added
        /// through one instance can therefore be removed through another, and it stays attached
        /// until it is removed, even after this object is gone.
        /// </summary>
        public event EventHandler<ServiceConnectionStateEventArgs> ServiceConnectionChangedState
        {
            add { BWCServiceController.ServiceConnectionChangedState += value; }
            remove { BWCServiceController.ServiceConnectionChangedState -= value; }
        }

        /// <summary>
        /// Both out values are whatever the controller writes, so check the returned bool before
        /// using them.
        /// </summary>
        public bool GetVersion(out int iVersionMajor, out int iVersionMinor)
        {
            return BWCServiceController.GetVersion(out iVersionMajor, out iVersionMinor);
        }
    }
}
