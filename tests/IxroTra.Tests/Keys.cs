using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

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

        static string StartGateway()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Gateway.Program.Start(port);
            return "http://127.0.0.1:" + port + "/";
        }
    }
}
