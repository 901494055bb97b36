// Stand-in for the Killer Network Service's multi-interface (DoubleShot Pro) managers (see BandwidthControlManager.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MibeNo
{
    /// <summary>
    /// the multi-interface switches, and the routing manager of the type the service's settings name
    /// </summary>
    class MultiInterfaceManager : ServiceObject, IMultiInterfaceManager
    {
        static int _iMultiInterfaceMode;
        static int _iMultiInterfaceSmartRedirectionMode;
        static int _iMultiInterfacePriorityMappingMode;

        public int MultiInterfaceMode
        {
            get { Check(); return _iMultiInterfaceMode; }
            set { Check(); _iMultiInterfaceMode = value; }
        }

        public int MultiInterfaceRoutingManagerType
        {
            get { Check(); return KillerNetworkServiceSettings.MultiInterfaceRoutingManagerType; }
        }

        public object GetMultiInterfaceRoutingManager(int lMultiInterfaceRoutingManagerType)
        {
            Check();
            switch (lMultiInterfaceRoutingManagerType)
            {
                case 1:
                    return new MultiInterfaceRoutingManagerType1();
                case 2:
                    return new MultiInterfaceRoutingManagerType2();
                default:
                    throw new ArgumentOutOfRangeException("lMultiInterfaceRoutingManagerType");
            }
        }

        public int MultiInterfaceSmartRedirectionMode
        {
            get { Check(); return _iMultiInterfaceSmartRedirectionMode; }
            set { Check(); _iMultiInterfaceSmartRedirectionMode = value; }
        }

        public int MultiInterfacePriorityMappingMode
        {
            get { Check(); return _iMultiInterfacePriorityMappingMode; }
            set { Check(); _iMultiInterfacePriorityMappingMode = value; }
        }
    }

    /// <summary>
    /// a priority routing: the configured one, and the active one, which is the configured one over the connected interfaces
    /// (the connected interfaces in their order while none is configured)
    /// </summary>
    class PriorityRouting
    {
        internal int[] Priority = new int[0];
        internal int[] NetworkInterfaceType = new int[0];
        internal string[] MACAddress = new string[0];

        internal void Get(bool bActive, out int[] ppArraylPriority, out int[] ppArrayNetworkInterfaceType, out string[] ppArrayNetworkInterfaceMACAddress)
        {
            List<LocalInterface> listLocalInterface = LocalInterface.GetAll().FindAll(x => x.Up);
            var listIndex = Enumerable.Range(0, MACAddress.Length).Where(i => !bActive || listLocalInterface.Exists(x => x.MACAddress == MACAddress[i])).ToList();
            if (bActive && 0 == MACAddress.Length)
            {
                ppArraylPriority = Enumerable.Range(1, listLocalInterface.Count).ToArray();
                ppArrayNetworkInterfaceType = listLocalInterface.Select(x => x.Type).ToArray();
                ppArrayNetworkInterfaceMACAddress = listLocalInterface.Select(x => x.MACAddress).ToArray();
                return;
            }
            ppArraylPriority = listIndex.Select(i => Priority[i]).ToArray();
            ppArrayNetworkInterfaceType = listIndex.Select(i => NetworkInterfaceType[i]).ToArray();
            ppArrayNetworkInterfaceMACAddress = listIndex.Select(i => MACAddress[i]).ToArray();
        }
    }

    class MultiInterfaceRoutingManagerType1 : ServiceObject, IMultiInterfaceRoutingManagerType1
    {
        static PriorityRouting _priorityRouting = new PriorityRouting();

        public void Clear()
        {
            Check();
            _priorityRouting = new PriorityRouting();
        }

        public void GetPriorityRouting(bool bActive, out int[] ppArraylPriority, out int[] ppArrayNetworkInterfaceType, out string[] ppArrayNetworkInterfaceMACAddress)
        {
            Check();
            _priorityRouting.Get(bActive, out ppArraylPriority, out ppArrayNetworkInterfaceType, out ppArrayNetworkInterfaceMACAddress);
        }

        public void SetPriorityRouting(int[] pArraylPriority, int[] pArrayNetworkInterfaceType, string[] pArrayNetworkInterfaceMACAddress)
        {
            Check();
            _priorityRouting = new PriorityRouting { Priority = pArraylPriority, NetworkInterfaceType = pArrayNetworkInterfaceType, MACAddress = pArrayNetworkInterfaceMACAddress };
        }
    }

    /// <summary>
    /// routing of type 2: a priority routing, an order of interface types and a minimum signal strength for each type string
    /// </summary>
    class MultiInterfaceRoutingManagerType2 : ServiceObject, IMultiInterfaceRoutingManagerType2
    {
        const int iDefaultSignalStrengthMinimum = -80;

        static readonly object _oLock = new object();
        static readonly Dictionary<string, PriorityRouting> _dictionaryPriorityRouting = new Dictionary<string, PriorityRouting>();
        static readonly Dictionary<string, int[]> _dictionaryTypeOrder = new Dictionary<string, int[]>();
        static readonly Dictionary<string, int> _dictionarySignalStrengthMinimum = new Dictionary<string, int>();

        static readonly int[] _iArrayDefaultTypeOrder = { (int)NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED, (int)NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS };

        public void Clear(string bstrType)
        {
            Check();
            lock (_oLock)
            {
                _dictionaryPriorityRouting.Remove(bstrType);
                _dictionaryTypeOrder.Remove(bstrType);
                _dictionarySignalStrengthMinimum.Remove(bstrType);
            }
        }

        public void GetPriorityRouting(bool bActive, string bstrType, out int[] ppArraylPriority, out int[] ppArrayNetworkInterfaceType, out string[] ppArrayNetworkInterfaceMACAddress)
        {
            Check();
            PriorityRouting priorityRouting;
            lock (_oLock)
            {
                if (!_dictionaryPriorityRouting.TryGetValue(bstrType, out priorityRouting))
                {
                    priorityRouting = new PriorityRouting();
                }
            }
            priorityRouting.Get(bActive, out ppArraylPriority, out ppArrayNetworkInterfaceType, out ppArrayNetworkInterfaceMACAddress);
        }

        public void SetPriorityRouting(string bstrType, int[] pArraylPriority, int[] pArrayNetworkInterfaceType, string[] pArrayNetworkInterfaceMACAddress)
        {
            Check();
            lock (_oLock)
            {
                _dictionaryPriorityRouting[bstrType] = new PriorityRouting { Priority = pArraylPriority, NetworkInterfaceType = pArrayNetworkInterfaceType, MACAddress = pArrayNetworkInterfaceMACAddress };
            }
        }

        public void GetTypeOrder(string bstrType, out int[] ppArrayNetworkInterfaceType)
        {
            Check();
            lock (_oLock)
            {
                if (!_dictionaryTypeOrder.TryGetValue(bstrType, out ppArrayNetworkInterfaceType))
                {
                    ppArrayNetworkInterfaceType = _iArrayDefaultTypeOrder;
                }
            }
        }

        public void SetTypeOrder(string bstrType, int[] pArrayNetworkInterfaceType)
        {
            Check();
            lock (_oLock)
            {
                _dictionaryTypeOrder[bstrType] = pArrayNetworkInterfaceType;
            }
        }

        public int GetSignalStrengthMinimum(string bstrType)
        {
            Check();
            lock (_oLock)
            {
                int iSignalStrengthMinimum;
                return _dictionarySignalStrengthMinimum.TryGetValue(bstrType, out iSignalStrengthMinimum) ? iSignalStrengthMinimum : iDefaultSignalStrengthMinimum;
            }
        }

        public void SetSignalStrengthMinimum(string bstrType, int newVal)
        {
            Check();
            lock (_oLock)
            {
                _dictionarySignalStrengthMinimum[bstrType] = newVal;
            }
        }
    }
}
