/*
 * Posts a caller-supplied text body to one fixed URL and returns the response body as a string.
 * Every failure is turned into an empty string, so callers treat "" as "no answer".
 * KillerRouterJsonHelper creates one of these per router and sends all of its JSON-RPC calls
 * through CallRAW.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using Windows.Data.Json;


namespace ZenviRio
{
    class JSONHelper
    {
        private string _strURLHost;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strURLHost"></param>
        public JSONHelper(string strURLHost)
        {
            // Only null and "" are rejected here. Any other string is kept and fails later inside
            // CallRAW, where that failure becomes an empty result.
            if ((strURLHost != null) && (strURLHost != ""))
            {
                _strURLHost = strURLHost;
            }
            else
            {
                throw new ArgumentException();
            }
        }


        /// <summary>
        /// Send/Receive A Raw JSON request or Responce
        /// </summary>
        /// <param name="strPostData"></param>
        /// <returns></returns>
        public string CallRAW(string strPostData)
        {
            string strResult = "";

            try
            {
                // Create POST webrequest.
                var webrequest = (HttpWebRequest)WebRequest.Create(_strURLHost);
                webrequest.Method = "POST";


                // Write POST data.
                TextWriter stmIO = new StreamWriter(webrequest.GetRequestStream());
                stmIO.Write(strPostData);
                stmIO.Close();

                // Get Result
                using (var response = webrequest.GetResponse())
                {
                    var stream = new StreamReader(response.GetResponseStream());
                    strResult = stream.ReadToEnd();
                }
            }
            catch (Exception )
            {              
            }

            // An empty return covers both an exception anywhere above and a server that answered
            // with an empty body; callers cannot tell the two apart.
            return strResult;
        }
    }
}
