using System.Collections.Generic;

namespace KillerService
{
    /// <summary>
    /// a list of measured values, such as the average latencies of an application
    /// </summary>
    public class NumberList : List<long>
    {
    }
}
