// Namespaces that Service.cs, InternalAddinHost.cs, ITilebarSubMenu.cs and ToastNotificationForm.cs name and nothing here
// defines or uses: WinRT's and the vendor's own libraries.
namespace Microsoft.Toolkit.Uwp.Notifications { }
namespace Windows.UI.Notifications { }
namespace Windows.Data.Xml.Dom { }
namespace Windows.UI.Popups { }
namespace Windows.Devices.WiFi { }
namespace Windows.Networking.Connectivity { }
namespace Windows.Devices.Radios { }
namespace Windows.Globalization { }
namespace RNService { }
namespace RNServiceServer.Extensions { }
namespace KillerResources { }
namespace BITSPriorityController { }
namespace RNUtils.ProcessUtils.WMI { }
namespace RNUtils.Tasking { }
namespace RN_ProcessPrioritySettings { }
namespace RNEventHelpers { }
namespace RN_Skin { }
namespace RNUtils.Loc { }
namespace RNUtils.ProcessUtils.Extensions { }
namespace RNUtils.Serialization { }
namespace RNUX.ControlEventArgs { }
namespace RAUtils { }
namespace AddInFramework { }
namespace KillerAddInResources { }
namespace KillerNetworkController { }
