/*
 * Static diagnostics helpers: callers set a list of level numbers, and two methods stamp a message
 * with a 12-hour clock time before passing it to the shared Logger instance.
 */
using System;

namespace WelvoLor
{
    class DEBUG
    {
        /// <summary>
        /// Starts empty; SET_LEVELS stores the caller's array itself rather than a copy, so later
        /// edits to that array show through.
        /// </summary>
        static int[] levels = new int[] { };

        static public void SET_LEVELS( int[] array )
        {
            DEBUG.levels = array;
        }

        static public void SET_LEVELS_ALL()
        {
            DEBUG.levels = new int[] { 101, 102, 106, 107, 108, 109, 110, 111, 112, 113, 114, 200 };
        }

        static public void DEBUG_OUT( int level, string message )
        {
        }

        static public void LogException(string prefix, Exception e)
        {
            DEBUG.DEBUG_OUT(102, @"[MITARIX]" + prefix + " EXCEPTION - " + e.Message + "\n");
            string msg = string.Format(prefix + " EXCEPTION {0}", e.Message);
            // Reading Logger.Instance here creates the logger on first use, and creating it writes
            // its own start line before this message.
            Logger.Instance.Log("[" + DateTime.Now.ToString("hh:mm:ss.fff tt") + "] " + msg);
        }

        static public void Log(string logmsg)
        {
            Logger.Instance.Log("[" + DateTime.Now.ToString("hh:mm:ss.fff tt") + "] " + logmsg);
        }
    }
}
