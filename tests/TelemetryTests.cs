/*
 * Checks SendTelemetry's fallback between two servers. It points the default web proxy at a local
 * HttpListener that answers each proxied request with a scripted status and records its URL and
 * body. A 200 from the first server gives rc 0, a 500 makes it post to a different URL, and with
 * nothing listening rc is 2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    public class TelemetryTests
    {
        private static int FreePort()
        {
            // Port 0 lets the system choose a free port. It is released at once so HttpListener
            // can bind it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Answers each request with the next status, through a proxy on 127.0.0.1.</summary>
        private static List<string> Serve(int port, params int[] statuses)
        {
            var seen = new List<string>();
            var listener = new HttpListener();
            // The proxied request names the telemetry host, so the prefix takes any host name.
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            // The loop answers exactly one request per status, then stops the listener, so a later
            // call can serve on the same port.
            Task.Run(() =>
            {
                foreach (int status in statuses)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    using (var reader = new StreamReader(ctx.Request.InputStream))
                        seen.Add(ctx.Request.RawUrl + " " + reader.ReadToEnd());
                    ctx.Response.StatusCode = status;
                    ctx.Response.Close();
                }
                listener.Stop();
            });
            return seen;
        }

        [Fact]
        public void PostsToTheFirstServerThenTheSecondOnAnError()
        {
            int port = FreePort();
            // Every WebRequest without its own proxy now goes to the local listener, whatever host
            // it names.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
            try
            {
                List<string> seen = Serve(port, 200);
                Telemetry.Telemetry.SendTelemetry("a=1", out int rc);
                Assert.Equal(0, rc);
                Assert.Single(seen);
                Assert.EndsWith(" a=1", seen[0]);

                seen = Serve(port, 500, 200);
                Telemetry.Telemetry.SendTelemetry("b=2", out rc);
                Assert.Equal(0, rc);
                Assert.Equal(2, seen.Count);
                // Different raw URLs show that the retry went to a second server, not the same one
                // again.
                Assert.NotEqual(seen[0].Split(' ')[0], seen[1].Split(' ')[0]);

                // No listener is running now, so both attempts fail and rc 2 is expected.
                Telemetry.Telemetry.SendTelemetry("c=3", out rc);
                Assert.Equal(2, rc);
            }
            finally
            {
                // Resetting the proxy keeps later tests from being routed to the dead local port.
                WebRequest.DefaultWebProxy = null;
            }
        }
    }
}
