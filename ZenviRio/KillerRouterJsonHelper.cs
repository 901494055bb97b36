/*
 * Wraps a router's ubus JSON-RPC endpoint. Each public method builds one request body by string
 * concatenation, posts it through a JSONHelper, and reads the "result" array: a first element of 0
 * means success, and a second element, when present, carries the data. Logon stores the session
 * string that later calls embed; Logout clears it to "", after which the session-gated methods
 * return false without sending anything. The krouter settings are read with GetValues and changed
 * with SetValues, Commit and then Restart, which send uci set, uci commit and krouter apply as
 * separate requests. The two counting methods read files on the router and count their lines.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using Windows.Data.Json;

namespace ZenviRio
{
    class KillerRouterJsonHelper
    {

        private string _strURL;

        private JSONHelper _jsonHelper;

        /// <summary>
        /// The unit suffix the router puts on upload and download rates. RemoveSpeedUnitsFromNumber
        /// strips it when reading, and SetValues appends the literal "bit" when writing.
        /// </summary>
        private const string _speedUnits = "bit";
        //  "upload": "10000000bit",
        //  "download": "10000000bit",


        /// <summary>
        /// An SessionID, required for the other calls
        /// </summary>
        public string SessionID
        {
            get { return _strSessionID; }
        }
        /// <summary>
        /// Replaced by Logon on success and set to "" by Logout. Every request method except Logon
        /// checks that this is not "" before sending anything.
        /// </summary>
        private string _strSessionID = "00000000000000000000000000000000"; 


        // http://203.0.113.1/ubus (set proper IP address)
        public KillerRouterJsonHelper(string strIPAddress)
        {
            if (strIPAddress != null)
            {
                _strURL = @"http://" + strIPAddress + @"/ubus";
                if (_strURL != null)
                {
                    _jsonHelper = new JSONHelper(_strURL);
                }               
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

     
        /// <summary>
        /// Is the Connection a Killer Capable Router
        /// </summary>
        /// <returns></returns>
        public bool IsKillerCapable()
        {
            bool bKillerEnabled;
            long lUploadSpeed;
            long lDownloadSpeed;

            // Only the success of the read counts. The enabled flag and speeds are discarded, so a
            // router with the feature switched off still counts as capable.
            bool bResult = GetValues(out  bKillerEnabled, out lUploadSpeed, out lDownloadSpeed);        
            return bResult;
        }


        /// <summary>
        /// Escape a value for use inside a JSON string
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private static string EscapeJSONString(string strValue)
        {
            if (strValue == null)
                return "";
            // Backslashes are doubled before quotes are escaped; the other order would double the
            // backslash just added in front of each quote. Example: a"b\ becomes a\"b\\. Null
            // becomes an empty string.
            return strValue.Replace(@"\", @"\\").Replace("\"", "\\\"");
        }


        /// <summary>
        /// Logon to Killer Router (Required before calling of the properties)
        /// </summary>
        /// <param name="strUserName"></param>
        /// <param name="strPassword"></param>
        /// <returns></returns>
        public bool Logon(string strUserName, string strPassword)
        {
            bool bResult = false;
            bool bTransaction = false;


            if (_jsonHelper != null)
            {
             
                // Raw Post
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ ""00000000000000000000000000000000"", ""session"", ""login"", { ""username"": """+EscapeJSONString(strUserName)+@""", ""password"": """+EscapeJSONString(strPassword)+ @"""  } ] }");

                // An empty reply means CallRAW failed or the router sent nothing. Either way the
                // method returns false and the stored session is unchanged.
                if (strResult != "")
                {
                    // success, then let's get a value
                    if (Windows.Data.Json.JsonValue.TryParse(strResult, out JsonValue jsonResult) == true)
                    {
                        bResult = false;

                        // GetObject, GetNamedArray, GetNumber and GetNamedString throw when the
                        // reply has a different shape. This method has no catch, so such a reply
                        // reaches the caller as an exception rather than as false.
                        JsonObject jsonObject = jsonResult.GetObject();
                        if (jsonObject != null)
                        {
                            // Result Success
                            // ""result"": [ 0, { ""ubus_rpc_session"": ""..."", ""timeout"": 300, ""expires"": 295, ""acls"": { }, ""data"": { }  } ]
                            bool bContainsKey = jsonObject.ContainsKey("result");
                            if (bContainsKey)
                            {
                                JsonArray jsonArray = jsonObject.GetNamedArray("result");
                                // Success needs result[0] == 0 and a second element that holds the
                                // session data. A bare [0] fails the Count >= 2 test and returns
                                // false.
                                if ((jsonArray != null) && (jsonArray.Count > 0) && (jsonArray[0].GetNumber() == 0) && (jsonArray.Count >= 2))
                                {
                                    JsonObject jsonObjectData = jsonArray[1].GetObject();
                                    if (jsonObjectData != null)
                                    {
                                        // From here on, every session-gated request sends this
                                        // router-issued session.
                                        _strSessionID = jsonObjectData.GetNamedString("ubus_rpc_session");
                                        bResult = true;
                                        bTransaction = true;
                                    }                       
                                }
                            }
                        }
                    }
                }
            }
            // bTransaction is set only together with the stored session, so true means a new
            // session is now held.
            return bTransaction;
        }


        /// <summary>
        /// Logout of Killer Router
        /// </summary>
        /// <returns></returns>
        public bool Logout()
        {
            bool bResult = false;
            if ((_jsonHelper != null) && (_strSessionID != ""))
            {

                // Logout of Router
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""session"", ""destroy"", { }] }");

                // Success?
                bResult = IsJSonResultSuccess(strResult);

                if (bResult)
                {
                    // Clearing the session turns the gated methods into calls that return false
                    // until Logon succeeds again. When the destroy call fails, the old session is
                    // kept.
                    _strSessionID = "";
                }
            }
            return bResult;
        }


        /// <summary>
        /// Turns a rate like "10000000bit" into 10000000. When the text contains "bit", its last
        /// three characters are cut; otherwise the whole text is parsed, so "5000" gives 5000. Null
        /// or unparseable text gives 0, because long.TryParse sets its out value to 0 on failure.
        /// </summary>
        private long RemoveSpeedUnitsFromNumber (string strNumber)
        {
            long lResult = 0;
            int iIndex = 0;
            if (strNumber != null)
            {

                // Remove Last Unit
                if (strNumber.Contains(_speedUnits))
                {
                    iIndex = strNumber.Length - _speedUnits.Length;
                }
                else
                {
                    iIndex = strNumber.Length;
                }
                strNumber = strNumber.Substring(0, iIndex);

                long.TryParse(strNumber, out lResult);
            }
            return lResult;
        }


        /// <summary>
        /// Is JSON Result success?
        /// </summary>
        /// <param name="strResult"></param>
        /// <returns></returns>
        private bool IsJSonResultSuccess(string strResult)
        {
            bool bResult = false;
            bool bTransaction = false;

            // True only when the reply parses and its "result" array starts with 0. A non-zero
            // first element, an empty string or a reply without "result" gives false. Shape errors
            // thrown by GetObject or GetNumber are not caught here.
            if ((strResult != null) && (strResult != ""))
            {
                if (Windows.Data.Json.JsonValue.TryParse(strResult, out JsonValue jsonResult))
                {
                    bTransaction = true;

                    // {"jsonrpc": "2.0", "id": 1, "result": [0]}
                    JsonObject jsonObject = jsonResult.GetObject();
                    if (jsonObject != null)
                    {
                        // Result Success
                        bool bContainsKey = jsonObject.ContainsKey("result");
                        if (bContainsKey)
                        {
                            // ""result"": [ 0 ]
                            JsonArray jsonArray = jsonObject.GetNamedArray("result");
                            if ((jsonArray != null) && (jsonArray.Count > 0) && (jsonArray[0].GetNumber() == 0))
                            {
                                bResult = true;
                            }
                        }
                    }
                }
            }
            return bResult;
        }



        // Read Values
 
        /// <summary>
        /// Get Values
        /// </summary>
        /// <param name="bKillerEnabled"></param>
        /// <param name="lUploadSpeed"></param>
        /// <param name="lDownloadSpeed"></param>
        /// <returns></returns>
        public bool GetValues(out bool bKillerEnabled, out long lUploadSpeed, out long lDownloadSpeed)
        {

            bool bResult = false;
            bool bTransaction = false;

            // Defaults
            bKillerEnabled = false;
           
            lUploadSpeed = 0;
            lDownloadSpeed = 0;

            if ((_jsonHelper != null) && (_strSessionID != ""))
            {

                // Read Back (Read speed)
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""uci"", ""get"", { ""config"": ""krouter"" } ] }");
            
                // {"jsonrpc": "2.0", "id": 1, "result": [0, {"values": {"krouter": {"balance": "resource", "download": "10000000bit", "enabled": "0", "upload": "10000000bit"}}}]}
    
                // success, then let's get a value
                if ((strResult!=null) && (strResult != ""))
                {
                    if (Windows.Data.Json.JsonValue.TryParse(strResult, out JsonValue jsonResult))
                    {
                        bTransaction = true;
                        bResult = false;

                        JsonObject jsonObject = jsonResult.GetObject();
                        if (jsonObject != null)
                        {
                            // Result Success
                            // ""result"": [ 0 ]
                            bool bContainsKey = jsonObject.ContainsKey("result");
                            if (bContainsKey)
                            {
                                JsonArray jsonResultArray = jsonObject.GetNamedArray("result");
                                // Needs result[0] == 0 plus a second element. As in the sample
                                // reply above, the settings sit under values.krouter inside that
                                // element.
                                if ((jsonResultArray != null) && (jsonResultArray.Count > 0) && (jsonResultArray[0].GetNumber() == 0) && (jsonResultArray.Count >= 2))
                                {
                                    // Second Item
                                    JsonObject jsonDataObject = jsonResultArray[1].GetObject();
                                    if (jsonDataObject != null)
                                    {
                                        // values
                                        JsonObject jsonValuesObject = jsonDataObject.GetNamedObject("values");
                                        if (jsonValuesObject != null)
                                        {
                                            // krouter
                                            JsonObject jsonKrouterObject = jsonValuesObject.GetNamedObject("krouter");
                                            if (jsonKrouterObject != null)
                                            {
                                                // Let's Update We're enabled

                                                string strEnabled = jsonKrouterObject.GetNamedString("enabled");
                                                if ((strEnabled != null) && (strEnabled != ""))
                                                {
                                                    // Only the exact string "1" counts as enabled. "0",
                                                    // "true" and anything else leave the flag false.
                                                    if (strEnabled == "1")
                                                        bKillerEnabled = true;
                                                }

                                                // From the sample reply, "10000000bit" gives
                                                // 10000000 for both upload and download.
                                                lUploadSpeed = RemoveSpeedUnitsFromNumber(jsonKrouterObject.GetNamedString("upload"));
                                                lDownloadSpeed = RemoveSpeedUnitsFromNumber(jsonKrouterObject.GetNamedString("download"));
                                            }

                                            // True here only means the reply had the expected
                                            // shape; the caller still has to look at the out
                                            // values.
                                            bResult = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bResult;
        }



        // Set Values

        /// <summary>
        /// Set Values
        /// </summary>
        /// <param name="bKillerEnabled"></param>
        /// <param name="lUploadSpeed"></param>
        /// <param name="lDownloadSpeed"></param>
        /// <returns></returns>
        public bool SetValues(bool bKillerEnabled, long lUploadSpeed, long lDownloadSpeed )
        {
            bool bResult = false;

            // Uses the integers 1 and 0 rather than true/false, which matches the "1" that
            // GetValues treats as enabled.
            string strEnabled = (bKillerEnabled == true) ? (1).ToString() : (0).ToString();


            if ((_jsonHelper != null) && (_strSessionID != ""))
            {
          
                // Example: true, 10000000 and 5000000 produce { "enabled": 1, "upload":
                // "10000000bit", "download": "5000000bit" }. Enabled goes out as a bare number,
                // while the speeds go out as strings with the unit suffix.
                string strValuesJSON = @"{ ""enabled"": " + strEnabled + @", ""upload"": """ + lUploadSpeed.ToString() + @"bit"", ""download"": """ + lDownloadSpeed.ToString() + @"bit"" }";
               
                // Write Values        
                // { "jsonrpc": "2.0", "id": 1, "method": "call", "params": [<ubus_rpc_session>, "uci", "set", { "config": "krouter", "type": "krouter", "values": { "enabled": 1, "upload": "10000000bit", "download": "10000000bit" } } ] }
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""uci"", ""set"", { ""config"": ""krouter"", ""type"": ""krouter"", ""values"": "+ strValuesJSON  +" } ] }");
                
                // Success?
                bResult = IsJSonResultSuccess(strResult);
            }
            return bResult;
        }


        /// <summary>
        /// Commit Values
        /// </summary>
        /// <returns></returns>   
        public bool Commit()
        {
            bool bResult = false;
            if ((_jsonHelper != null) && (_strSessionID != ""))
            {
                // commit the value 
                //  { "jsonrpc": "2.0", "id": 10, "method": "call", "params": [sessionid, "uci", "commit", { "config": "krouter" }] }
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""uci"", ""commit"", { ""config"": ""krouter"" } ] }");
                
                // Success?
                bResult = IsJSonResultSuccess(strResult);
            }
            return bResult;
        }


        /// <summary>
        /// Apply the committed configuration on the router
        /// </summary>
        /// <returns></returns>
        public bool Restart()
        {
            bool bResult = false;
            if ((_jsonHelper != null) && (_strSessionID != ""))
            {
                // { "jsonrpc": "2.0", "id": 11, "method": "call", "params":[sessionid, "krouter", "apply", {}] }
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""krouter"", ""apply"", { }] }");

                // Success?
                bResult = IsJSonResultSuccess(strResult);
            }
            return bResult;
        }


   
        /// <summary>
        /// Get Number of DHCP Leases currently used on the router
        /// </summary>
        /// <param name="iNumberDHCPActiveLeases"></param>
        /// <returns></returns>
        public bool GetNumberDHCPActiveLeases(out int iNumberDHCPActiveLeases)
        {
            bool bResult = false;
           
            iNumberDHCPActiveLeases = 0;
  
            if ((_jsonHelper != null) && (_strSessionID != ""))
            {

                // Check the number of connections DHCP
                // each line in /var/dhcp.leases is a DHCP lease

                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""file"", ""read"", { ""path"": ""/var/dhcp.leases"" } ] }");

                // success, then let's get a value
                if ((strResult!=null) && (strResult != ""))
                {
                    bResult = Windows.Data.Json.JsonValue.TryParse(strResult, out JsonValue jsonResult);
                    if (bResult)
                    {
                        // A parsed reply alone is not success. bResult is reset here and set again
                        // only once the data object is found.
                        bResult = false;

                        JsonObject jsonObject = jsonResult.GetObject();
                        if (jsonObject != null)
                        {
                            // Result Success
                            // ""result"": [ 0 ]
                            bool bContainsKey = jsonObject.ContainsKey("result");
                            if (bContainsKey)
                            {
                                JsonArray jsonArray = jsonObject.GetNamedArray("result");
                                if ((jsonArray != null) && (jsonArray.Count > 0) && (jsonArray[0].GetNumber() == 0) && (jsonArray.Count >= 2))
                                {
                                    JsonObject jsonObjectData = jsonArray[1].GetObject();
                                    if (jsonObjectData != null)
                                    {
                                        // Success is set before counting, so an empty data string
                                        // still returns true with a count of 0.
                                        bResult = true;

                                        string strData = jsonObjectData.GetNamedString("data");
                                        if ((strData != null) && (strData != ""))
                                        {
                              
                                            using (StringReader strReader = new StringReader(strData))
                                            {
                                                if (strReader != null)
                                                {
                                                    // Counts lines the way StringReader splits them.
                                                    // Both "a\nb\n" and "a\nb" give 2, because a final
                                                    // newline does not add an empty line.
                                                    while (strReader.ReadLine() != null)
                                                    {
                                                        iNumberDHCPActiveLeases++;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bResult;
        }


        /// <summary>
        /// Get Number of Neighbors currently known to the router
        /// </summary>
        /// <param name="iNumberNeighbors"></param>
        /// <returns></returns>
        public bool GetNumberNeighbors(out int iNumberNeighbors)
        {
            bool bResult = false;

            iNumberNeighbors = 0;
            if ((_jsonHelper != null) && (_strSessionID != ""))
            {

                // Check the number of connections Neighbors
                // at /var/neighlist
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""file"", ""read"", { ""path"": ""/var/neighlist"" } ] }");

                // success, then let's get a value
                if ((strResult!=null) && (strResult != ""))
                {
                    bResult = Windows.Data.Json.JsonValue.TryParse(strResult, out JsonValue jsonResult);
                    if (bResult)
                    {
                        bResult = false;

                        JsonObject jsonObject = jsonResult.GetObject();
                        if (jsonObject != null)
                        {
                            // Result Success
                            // ""result"": [ 0 ]
                            bool bContainsKey = jsonObject.ContainsKey("result");
                            if (bContainsKey)
                            {
                                JsonArray jsonArray = jsonObject.GetNamedArray("result");
                                if ((jsonArray != null) && (jsonArray.Count > 0) && (jsonArray[0].GetNumber() == 0) && (jsonArray.Count >= 2))
                                {
                                    JsonObject jsonObjectData = jsonArray[1].GetObject();
                                    if (jsonObjectData != null)
                                    {
                                        bResult = true;

                                        string strData = jsonObjectData.GetNamedString("data");
                                        if ((strData != null) && (strData != ""))
                                        {
                              
                                            using (StringReader strReader = new StringReader(strData))
                                            {
                                                if (strReader != null)
                                                {
                                                    while (strReader.ReadLine() != null)
                                                    {
                                                        iNumberNeighbors++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }   
            }
            return bResult;
        }

        /// <summary>
        /// Add this MAC address to the router for whitelist
        /// </summary>
        /// <param name="strMACAddress"></param>
        public bool AddMACAddressToRouter(string strMACAddress)
        {
            bool bResult = false;

            // An empty MAC returns false without sending a request.
            if ((_jsonHelper != null) && (_strSessionID != "") && (strMACAddress!=""))
            {
                // The MAC is sent as given. KillerRouterHelper formats it with colons first, and a
                // value like "00:11:22:AA:BB:CC" has no quote or backslash, so escaping leaves it
                // unchanged.
                string strResult = _jsonHelper.CallRAW(@"{ ""jsonrpc"": ""2.0"", ""id"": 1, ""method"": ""call"", ""params"": [ """ + _strSessionID + @""", ""krouter"", ""add_krouter_endpoint"", { ""macaddr"": """ + EscapeJSONString(strMACAddress) + @""" } ] }");

                // Success?
                bResult = IsJSonResultSuccess(strResult);
            }
            return bResult;
        }
    } 
}
