using Microsoft.Toolkit.Uwp.Notifications;
using Windows.UI.Notifications;
using Windows.Data.Xml.Dom;
using Windows.UI.Popups;
using Newtonsoft.Json;
using RNService;
using Windows.Devices.WiFi;

using Windows.Networking.Connectivity;
using System.Security.Cryptography.X509Certificates;
using Windows.Devices.Radios;
using Windows.Globalization;
using RNServiceServer;
using System.Runtime.CompilerServices;
using System.Dynamic;
using RNServiceServer.Extensions;
using KillerResources;
using BITSPriorityController;
using RNUtils.ProcessUtils.WMI;
using System.Threading.Tasks.Dataflow;
using RN_ProcessPrioritySettings;
using RNEventHelpers;
using RNUtils.Tasking;
using RN_Skin;

namespace MibeNo
{
}
