/*
 * Contract with an availability flag plus settable enable, pause and weight-mode values.
 */
namespace WelvoLor
{
    public interface ILB
    {
        bool IsAvailable { get; }
        bool LBEnabled { get; set; }
        ulong LBWeightMode { get; set; }
        bool LBPaused { get; set; }
    }
}
