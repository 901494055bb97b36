/*
 * Exposes a single settable flag, RivetOnly, reached through IKillerNetworkService.GlobalManager.
 */
namespace KillerService
{
    public interface IGlobalManager
    {
        bool RivetOnly { get; set; }
    }
}
