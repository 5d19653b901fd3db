using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

// Library and stand-in alike append to one log file that nothing locks: run one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IxroTra.Tests
{
    /// <summary>The test keys from stubs/certs, and one gateway stand-in for the whole run.</summary>
    static class Keys
    {
        public const string Password = "ixrotra";
        static readonly Lazy<string> gateway = new Lazy<string>(StartGateway);

        public static string Cert(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certs", name);
        }

        public static string GatewayUrl { get { return gateway.Value; } }

        /// <summary>Today's log file, where Logger.Log appends.</summary>
        public static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VELLADOR", "simulator" + DateTime.Now.ToString("yyyyMMdd") + ".log"); }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        static string StartGateway()
        {
            int port = FreePort();
            Gateway.Program.Start(port);
            return "http://127.0.0.1:" + port + "/";
        }

        /// <summary>Answers one POST with this body and bodyencrypt header, and returns its URL.</summary>
        public static string AnswerOnce(string body, string bodyEncrypt)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            listener.BeginGetContext(result =>
            {
                var context = listener.EndGetContext(result);
                new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] data = Encoding.UTF8.GetBytes(body);
                context.Response.Headers["bodyencrypt"] = bodyEncrypt;
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
                listener.Close();
            }, null);
            return url;
        }
    }
}
