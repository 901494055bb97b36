using System;
using KillerService;
using Xunit;

namespace ZenviRio.Tests
{
    /// <summary>
    /// a service created by the factory, as the program creates it, connected to the stand-in
    /// </summary>
    public abstract class ServiceTestBase : IDisposable
    {
        readonly StandInService _standInService = new StandInService();
        /// <summary>
        /// xUnit creates a new instance of the test class per test, so each test gets its own
        /// service, initialized in the constructor and shut down in Dispose
        /// </summary>
        protected readonly IKillerNetworkService _killerNetworkService = KillerNetworkServiceFactory.CreateService();

        protected ServiceTestBase()
        {
            Assert.True(_killerNetworkService.Initialize());
        }

        public virtual void Dispose()
        {
            _killerNetworkService.Shutdown();
            // the registry values go only after the service is shut down
            _standInService.Dispose();
        }
    }
}
