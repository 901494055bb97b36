/*
 * Builds the location of a localized help page and opens it through the shell. GetHelpFilePath
 * chooses a base in three steps: first a built-in web host, then a path from the service's
 * configuration if it supplies one, then, when UseLocal says so, a help folder next to the running
 * assembly. It then appends the base file name, an underscore, the UI culture's two-letter
 * language code, ".html#" and the page anchor. ShowHelp takes the resulting string and hands it to
 * Process.Start.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;


namespace ZenviRio
{
    class KillerHelp
    {

        private static string _strBaseHost = "http://www.vendor-help.example";
        private static string _strHostPath = @"support/help/KillerCC/";

        private static string _strBaseLocal = @"file:///";
        private static string _strLocalPath = @"help";


        private static string _strBaseFileName = "KillerHelp";


        /// <summary>
        /// Always uses local help files
        /// </summary>
        /// <returns></returns>
        private static bool UseLocal(KillerService.IKillerNetworkService IkillerNetworkService)
        {
            return true;
        }

        /// <summary>
        /// Get Help File Path
        /// </summary>
        /// <param name="IkillerNetworkService"></param>
        /// <param name="strHelpPage"></param>
        /// <returns></returns>
        public static string GetHelpFilePath(KillerService.IKillerNetworkService IkillerNetworkService, string strHelpPage)
        {
            // Use Host Path!
            string strBase = _strBaseHost + @"/"+ _strHostPath;


            string strBaseFileName = _strBaseFileName;
            string strHelpFilePath;

            // Override From Configuration
            if (IkillerNetworkService != null)
            {
                bool bResult;
                string strHostPath;

                bResult = IkillerNetworkService.ConfigurationManager.GetHelpBasePath(out strHostPath);
                // The configured path is used only when GetHelpBasePath reports success and also
                // returns a non-null value. It replaces the whole base, including the host path.
                if ((bResult) && (strHostPath != null))
                {
                    strBase = strHostPath;
                }
            }

            // Use Local Path
            if (UseLocal(IkillerNetworkService))
            {
                strBase = _strBaseLocal;

                Assembly A = Assembly.GetExecutingAssembly();
                string strCurrentExecutingPath = "";
                if ((A != null) && (A.Location != null))
                {
                    strCurrentExecutingPath = A.Location;

                    string strPath = Path.GetDirectoryName(strCurrentExecutingPath);
                    if (strPath != null)
                    {
                        strBase += strPath;
                    }
                }
                strBase += (@"/"+ _strLocalPath+@"/");
            }


            System.Globalization.CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;

            strHelpFilePath = strBase + strBaseFileName + "_" + cultureInfo.TwoLetterISOLanguageName + ".html#" + strHelpPage;
            return strHelpFilePath;
        }


        /// <summary>
        /// Show Help
        /// </summary>
        /// <param name="IkillerNetworkService"></param>
        /// <param name="strHelpFilePath"></param>
        public static void ShowHelp(KillerService.IKillerNetworkService IkillerNetworkService, string strHelpFilePath)
        {

            // A null path is ignored. Any exception from starting the viewer is swallowed, so the
            // caller gets no sign that help failed to open.
            if (strHelpFilePath != null)
            {
                try                
                {
                    System.Diagnostics.Process.Start(strHelpFilePath);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
