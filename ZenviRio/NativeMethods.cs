namespace ZenviRio
{
    /// <summary>
    /// the Windows functions of WindowHook; it calls none yet
    /// </summary>
    static class NativeMethods
    {
    }
}
