/*
 * Three modes, numbered 0 to 2 in declaration order, for IAPS.PassiveMode.
 */
namespace WelvoLor
{
    public enum PassiveModeState
    {
        Disabled,
        InternalEvent,
        Popup
    }
}
