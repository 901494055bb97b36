/*
 * Creates an IWelvoLor by passing its three optional arguments unchanged to the WelvoLor
 * constructor.
 */
using System;

namespace WelvoLor
{
    public class WelvoLorFactory
    {
        public static IWelvoLor CreateWelvoLor(string t = "", string t2 = "", Func<string, string> f = null)
        {
            return new WelvoLor(t, t2, f);
        }
    }
}
