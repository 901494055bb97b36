/*
 * A trigger keyed by priority that holds current and previous port counts.
 */
namespace KillerService
{
    public interface IPriorityConnectionCountTriggeredInfo
    {
        int Priority { get; set; }
        int CurrentPortCount { get; set; }
        int PreviousPortCount { get; set; }
    };
}
