/*
 * Switches multi-interface use and smart redirection on or off, and chooses manual or automatic
 * priority mapping. It also exposes a routing object fetched by type, with RoutingType naming the
 * kind.
 */
using MibeNo;

namespace KillerService
{
    public interface IMultiInterfaceManager
    {
        bool GetMultiInterfaceEnabled(out bool bMultiInterfaceEnabled);
        bool SetMultiInterfaceEnabled(bool bMultiInterfaceEnabled);

        bool GetMultiInterfaceSmartRedirectionEnabled(out bool bMultiInterfaceSmartRedirectionEnabled);
        bool SetMultiInterfaceSmartRedirectionEnabled(bool bMultiInterfaceSmartRedirectionEnabled);

        bool GetMultiInterfacePriorityMappingMode(out MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode);
        bool SetMultiInterfacePriorityMappingMode(MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode);


        MultiInterfaceRoutingManagerType RoutingType { get; }
        /// <summary>
        /// Generic accessor where the caller names the expected interface, for example
        /// IMultiInterfaceRoutingManagerType1 or IMultiInterfaceRoutingManagerType2.
        /// </summary>
        T MultiInterfaceRoutingObject<T>();

    }
}
