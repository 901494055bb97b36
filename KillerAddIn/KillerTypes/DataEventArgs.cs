using System;

namespace KillerTypes
{
    // a variant of the EventArgs with typed data
    public class DataEventArgs<T> : EventArgs
    {
        public T Value { get; private set; }

        // ctor takes type value as its only parameter
        public DataEventArgs(T t)
        {
            // The value is kept as passed; null is allowed when T permits it.
            Value = t;
        }

    }
}
