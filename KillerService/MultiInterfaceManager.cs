/*
 * Lets callers turn multi-interface use and smart redirection on or off and set how priorities map
 * to interfaces. Each of these calls passes through to the static BWCServiceController and returns
 * its success flag. It also gives callers the routing manager for whichever routing type the
 * service currently reports. Both routing managers are built once per instance and kept for its
 * lifetime. RoutingType asks the service each time it is read, and MultiInterfaceRoutingObject
 * uses that answer to choose between them. The type 2 manager inherits all of type 1's priority
 * routing calls and adds an order of interface types and a minimum signal strength.
 */
using System.Collections.Generic;
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// the multi-interface switches and the routing manager of the service's routing type, handed on to BWCServiceController
    /// </summary>
    class MultiInterfaceManager : IMultiInterfaceManager
    {
        /// <summary>
        /// Neither routing class has fields, and every call they make goes to the controller, so
        /// one instance of each is enough for this manager's lifetime.
        /// </summary>
        readonly IMultiInterfaceRoutingManagerType1 _multiInterfaceRoutingManagerType1 = new MultiInterfaceRoutingManagerType1();
        readonly IMultiInterfaceRoutingManagerType2 _multiInterfaceRoutingManagerType2 = new MultiInterfaceRoutingManagerType2();

        public bool GetMultiInterfaceEnabled(out bool bMultiInterfaceEnabled)
        {
            return BWCServiceController.GetMultiInterfaceEnabled(out bMultiInterfaceEnabled);
        }

        public bool SetMultiInterfaceEnabled(bool bMultiInterfaceEnabled)
        {
            return BWCServiceController.SetMultiInterfaceEnabled(bMultiInterfaceEnabled);
        }

        public bool GetMultiInterfaceSmartRedirectionEnabled(out bool bMultiInterfaceSmartRedirectionEnabled)
        {
            return BWCServiceController.GetMultiInterfaceSmartRedirectionEnabled(out bMultiInterfaceSmartRedirectionEnabled);
        }

        public bool SetMultiInterfaceSmartRedirectionEnabled(bool bMultiInterfaceSmartRedirectionEnabled)
        {
            return BWCServiceController.SetMultiInterfaceSmartRedirectionEnabled(bMultiInterfaceSmartRedirectionEnabled);
        }

        public bool GetMultiInterfacePriorityMappingMode(out MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode)
        {
            return BWCServiceController.GetMultiInterfacePriorityMappingMode(out emultiInterfacePriorityMappingMode);
        }

        public bool SetMultiInterfacePriorityMappingMode(MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode)
        {
            return BWCServiceController.SetMultiInterfacePriorityMappingMode(emultiInterfacePriorityMappingMode);
        }

        /// <summary>
        /// the service numbers its routing types 1 and 2
        /// </summary>
        public MultiInterfaceRoutingManagerType RoutingType
        {
            get
            {
                int iMultiInterfaceRoutingManagerType;
                BWCServiceController.GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType);
                // The controller's success flag is ignored here. Only an out value of exactly 2
                // gives Type2: 2 gives Type2, while 1, 0 or 3 all give Type1.
                return 2 == iMultiInterfaceRoutingManagerType ? MultiInterfaceRoutingManagerType.Type2 : MultiInterfaceRoutingManagerType.Type1;
            }
        }

        /// <summary>
        /// the routing manager of the service's routing type, if it is a T
        /// </summary>
        public T MultiInterfaceRoutingObject<T>()
        {
            // RoutingType asks the service again on every call, so two calls can return different
            // managers if the service switches type between them.
            object oMultiInterfaceRoutingManager = MultiInterfaceRoutingManagerType.Type2 == RoutingType ? (object)_multiInterfaceRoutingManagerType2 : _multiInterfaceRoutingManagerType1;
            // A T that the chosen manager does not implement yields default(T), which is null for
            // an interface, rather than an exception. Because type 2 derives from type 1, asking
            // for IMultiInterfaceRoutingManagerType1 while the service reports type 2 returns the
            // type 2 object. Asking for IMultiInterfaceRoutingManagerType2 while it reports type 1
            // returns null.
            return oMultiInterfaceRoutingManager is T ? (T)oMultiInterfaceRoutingManager : default(T);
        }
    }

    /// <summary>
    /// priority routing of type 1, handed on to BWCServiceController
    /// </summary>
    class MultiInterfaceRoutingManagerType1 : IMultiInterfaceRoutingManagerType1
    {
        /// <summary>
        /// Type 2 inherits Clear and both priority routing calls unchanged, so either manager sends
        /// these to the same controller methods.
        /// </summary>
        public bool Clear()
        {
            return BWCServiceController.ClearMultiInterfaceRoutingTypeData();
        }

        public bool GetMultiInterfacePriorityRouting(bool bActive, out List<IMultiInterfacePriority> listMultiInterfacePriority)
        {
            return BWCServiceController.GetMultiInterfacePriorityRouting(bActive, out listMultiInterfacePriority);
        }

        public bool SetMultiInterfacePriorityRouting(List<IMultiInterfacePriority> listMultiInterfacePriority)
        {
            return BWCServiceController.SetMultiInterfacePriorityRouting(listMultiInterfacePriority);
        }
    }

    /// <summary>
    /// priority routing of type 2, with its order of interface types and its minimum signal strength, handed on to BWCServiceController
    /// </summary>
    class MultiInterfaceRoutingManagerType2 : MultiInterfaceRoutingManagerType1, IMultiInterfaceRoutingManagerType2
    {
        public bool GetTypeOrder(out IList<NetworkInterfaceType_Type> listNetworkInterfaceType_Type)
        {
            return BWCServiceController.GetMultiInterfaceTypeOrder(out listNetworkInterfaceType_Type);
        }

        public bool SetTypeOrder(List<NetworkInterfaceType_Type> listNetworkInterfaceType_Type)
        {
            return BWCServiceController.SetMultiInterfaceTypeOrder(listNetworkInterfaceType_Type);
        }

        public int SignalStrengthMinimum
        {
            // The getter ignores the controller's success flag and returns whatever it wrote to
            // the out value.
            get
            {
                int iSignalStrengthMinimum;
                BWCServiceController.GetMultiInterfaceSignalStrengthMinimum(out iSignalStrengthMinimum);
                return iSignalStrengthMinimum;
            }
            set
            {
                // The setter discards the controller's result, so a failed write is not reported
                // to whoever assigned the property.
                BWCServiceController.SetMultiInterfaceSignalStrengthMinimum(value);
            }
        }
    }
}
