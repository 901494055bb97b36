// Stand-in for a Killer router's ubus JSON-RPC endpoint (OpenWrt's /ubus over HTTP).
// KillerRouter.exe ADDRESS [PORT]: serves POST /ubus on ADDRESS:PORT (port 80 by default) and answers the calls that the
// program's router registration sends: uci get of the krouter config, and krouter add_krouter_endpoint, whose MAC addresses
// it keeps and prints, a line each ("endpoint AA:BB:CC:DD:EE:FF"). Any other call gets ubus status 3 (method not found).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;

namespace KillerRouter
{
    class Program
    {
        const int UBUS_STATUS_OK = 0;
        const int UBUS_STATUS_METHOD_NOT_FOUND = 3;

        static readonly List<string> _listEndpoint = new List<string>();

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: KillerRouter.exe ADDRESS [PORT]");
                return 2;
            }
            var httpListener = new HttpListener();
            httpListener.Prefixes.Add("http://" + args[0] + ":" + (args.Length > 1 ? args[1] : "80") + "/ubus/");
            httpListener.Start();
            Console.WriteLine("Killer router listening on {0}", args[0]);

            while (true)
            {
                HttpListenerContext httpListenerContext = httpListener.GetContext();
                string strRequest = new StreamReader(httpListenerContext.Request.InputStream).ReadToEnd();
                byte[] byteArrayReply = System.Text.Encoding.UTF8.GetBytes(Answer(strRequest).ToString(Newtonsoft.Json.Formatting.None));
                httpListenerContext.Response.ContentType = "application/json";
                httpListenerContext.Response.OutputStream.Write(byteArrayReply, 0, byteArrayReply.Length);
                httpListenerContext.Response.Close();
            }
        }

        /// <summary>
        /// a call is { "method": "call", "params": [ session, object, method, arguments ] }
        /// </summary>
        static JObject Answer(string strRequest)
        {
            JObject jObjectRequest = JObject.Parse(strRequest);
            var jArrayParams = (JArray)jObjectRequest["params"];
            string strCall = jArrayParams[1] + " " + jArrayParams[2];
            var jArrayResult = new JArray(UBUS_STATUS_OK);

            if (strCall == "uci get" && (string)jArrayParams[3]["config"] == "krouter")
            {
                jArrayResult.Add(new JObject(new JProperty("values", new JObject(new JProperty("krouter", new JObject(
                    new JProperty("enabled", "1"), new JProperty("upload", "10000000bit"), new JProperty("download", "10000000bit"), new JProperty("balance", "resource")))))));
            }
            else if (strCall == "krouter add_krouter_endpoint")
            {
                string strMACAddress = (string)jArrayParams[3]["macaddr"];
                lock (_listEndpoint)
                {
                    if (!_listEndpoint.Contains(strMACAddress))
                    {
                        _listEndpoint.Add(strMACAddress);
                    }
                }
                Console.WriteLine("endpoint " + strMACAddress);
            }
            else
            {
                jArrayResult = new JArray(UBUS_STATUS_METHOD_NOT_FOUND);
            }

            return new JObject(new JProperty("jsonrpc", "2.0"), new JProperty("id", jObjectRequest["id"]), new JProperty("result", jArrayResult));
        }
    }
}
