/*
 * RouterTests checks KillerRouterJsonHelper against two kinds of local router. One is
 * KillerRouter.exe, run under mono as a separate process that the test reads through its
 * redirected standard output. The other is an HttpListener thread that answers a single request
 * under /ubus/ with a fixed body. GetFreePort picks the loopback port that each router listens on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;

namespace ZenviRio.Tests
{
    public class RouterTests
    {
        static int GetFreePort()
        {
            // port 0 lets the system choose a free port, and the listener is stopped at once so
            // that the router can bind that port instead.
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            int iPort = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            tcpListener.Stop();
            return iPort;
        }

        [Fact]
        public void DetectsTheStandInRouterAndRegistersAnEndpointWithIt()
        {
            int iPort = GetFreePort();
            using (Process process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KillerRouter.exe") + "\" 127.0.0.1 " + iPort) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    // ReadLine blocks until the router prints its first line, so the helper makes
                    // no call before the router is listening.
                    Assert.Contains("listening", process.StandardOutput.ReadLine());
                    var killerRouterJsonHelper = new KillerRouterJsonHelper("127.0.0.1:" + iPort);
                    Assert.True(killerRouterJsonHelper.IsKillerCapable());
                    Assert.True(killerRouterJsonHelper.AddMACAddressToRouter("02:FC:00:00:00:01"));
                    // the router prints one line for each endpoint it registers, with the MAC
                    // address that was sent.
                    Assert.Equal("endpoint 02:FC:00:00:00:01", process.StandardOutput.ReadLine());
                }
                finally
                {
                    // the router process is killed in finally, so a failed assertion does not
                    // leave it running.
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// a router that answers every call with one body
        /// </summary>
        static void WithRouterAnswering(string strBody, Action<KillerRouterJsonHelper> action)
        {
            int iPort = GetFreePort();
            var httpListener = new HttpListener();
            httpListener.Prefixes.Add("http://127.0.0.1:" + iPort + "/ubus/");
            httpListener.Start();
            var thread = new Thread(() =>
            {
                // GetContext takes only one request, so each WithRouterAnswering call serves a
                // single reply.
                HttpListenerContext httpListenerContext = httpListener.GetContext();
                byte[] byteArrayBody = Encoding.UTF8.GetBytes(strBody);
                httpListenerContext.Response.OutputStream.Write(byteArrayBody, 0, byteArrayBody.Length);
                httpListenerContext.Response.Close();
            });
            thread.Start();
            try
            {
                action(new KillerRouterJsonHelper("127.0.0.1:" + iPort));
            }
            finally
            {
                // the wait for the reply thread is capped at five seconds, and the listener is
                // stopped after it.
                thread.Join(5000);
                httpListener.Stop();
            }
        }

        [Fact]
        public void ARouterThatIsNoKillerRouterIsNotTakenForOne()
        {
            // a refused call and a reply that is no JSON are failures; a reply without the krouter values throws, as WinRT's JSON does
            WithRouterAnswering("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":[3]}", x => Assert.False(x.IsKillerCapable()));
            WithRouterAnswering("<html>not found</html>", x => Assert.False(x.IsKillerCapable()));
            WithRouterAnswering("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":[0,{\"values\":{}}]}", x => Assert.Throws<COMException>(() => x.IsKillerCapable()));
            WithRouterAnswering("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":[0,{\"values\":{\"krouter\":{\"enabled\":1,\"upload\":\"1bit\",\"download\":\"1bit\"}}}]}", x => Assert.Throws<COMException>(() => x.IsKillerCapable()));
            // here the result holds the string "0" rather than a number, and this reply throws as
            // well.
            WithRouterAnswering("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":[\"0\"]}", x => Assert.Throws<COMException>(() => x.IsKillerCapable()));
        }
    }
}
