/*
 * Exposes load-balancing settings. Every getter reads its value through REGISTRY, and every setter
 * sends the change through PIPE_HELPER, throwing an "E/S Service Failure" exception when that call
 * returns false. The instance keeps no state of its own.
 */
namespace WelvoLor
{
    using System;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.ServiceProcess;

    internal class LB : ILB
    {
        public LB()
        {
        }

        public bool IsAvailable
        {
            get
            {
                // Unlike the other getters, this one skips the UnauthorizedPipeAccess check, so
                // availability can be read even when the other reads would throw.
                return REGISTRY.IsLBAvailable();
            }
        }

        public bool LBEnabled
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsLBEnabled();
            }
            // Setters do no access check here. A false return from the pipe call becomes an
            // exception instead of being ignored.
            set
            {
                if (!PIPE_HELPER.SetLBEnable(value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public ulong LBWeightMode
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.GetLBWeightMode();
            }
            // The mode value passes to the pipe unchanged, with no range check in this class.
            set
            {
                if (!PIPE_HELPER.SetLBWeightMode(value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }

        public bool LBPaused
        {
            get
            {
                if (MAIN.UnauthorizedPipeAccess) { throw new System.Exception("Unauthorized"); }
                return REGISTRY.IsLBPaused();
            }
            set
            {
                if (!PIPE_HELPER.SetLBPaused(value))
                {
                    throw new System.Exception("E/S Service Failure");
                }
            }
        }
    }
}
