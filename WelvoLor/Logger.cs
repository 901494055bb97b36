/*
 * Lazily creates one process-wide logger under a lock, names its file with a random number and
 * writes a start line when it is created. SetFilename and Close both reset a shared opened flag,
 * and the finalizer calls Close.
 */
using System;
namespace WelvoLor
{
    class Logger
    {
        static string fileName = "";
        private static readonly object padlock = new object();   // synchronization lock object

        private static Logger instance = null;
        private Logger()
        {
        }

        public static Logger Instance
        {
            get
            {
                // The lock wraps every get, not just creation, so two threads racing on first use
                // cannot each build a logger.
                lock(padlock)
                {
                    if (instance == null)
                    {
                        instance = new Logger();
                        Random randnum = new Random();
                        // Next(1, 100) excludes its upper bound, so names run from MITARIX_1.log
                        // to MITARIX_99.log, and separate processes can land on the same name.
                        int random_id = randnum.Next(1, 100);
                        string fn = string.Format("MITARIX_{0}.log", random_id);
               
                        instance.SetFilename(fn);
                        instance.Log("[" + DateTime.Now.ToString("hh:mm:ss.fff tt") + "] Log started.");
                    }
                    return instance;
                }
            }
        }

        ~Logger()
        {
            Close();
        }

        public void SetFilename(string fn)
        {
            if (fileOpened)
            {
                fileOpened = false;
            }
            fileName = fn;
            DEBUG.DEBUG_OUT(110, @"[MITARIX]Logger::SetFilename(): _____LOGGING IS DISABLED_____\n");
        }

        /// <summary>
        /// The flag is static, so it is shared with every instance; within this class SetFilename
        /// and Close only ever clear it.
        /// </summary>
        static bool fileOpened = false;
        public void Log(string msg)
        {
        }

        public void Close()
        {
            if (fileOpened)
            {
                fileOpened = false;
            }
        }
    }
}
