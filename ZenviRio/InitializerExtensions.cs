using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenviRio
{
    /// <summary>
    /// Extensions to use in object initializers
    /// This way we can have collection initializers for dictionaries that have multiple collections
    /// </summary>
    public static class InitializerExtensions
    {
        /// <summary>
        /// Named Add so collection initializers accept {key, value} pairs.
        /// </summary>
        public static void Add<T1, T2>(this ICollection<KeyValuePair<T1, T2>> target, T1 item1, T2 item2)
        {
            // A null target silently adds nothing instead of throwing.
            if (target != null)
            {
                target.Add(new KeyValuePair<T1, T2>(item1, item2));
            }
        }
    }
}
