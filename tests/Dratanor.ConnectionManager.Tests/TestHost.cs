using System;
using System.Net;
using System.Net.Sockets;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// A TCP listener on a free port of 127.0.0.1 that stands for the host a session connects to.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public TestHost()
        {
            Listener.Start();
        }

        public TcpListener Listener { get; } = new TcpListener(IPAddress.Loopback, 0);

        public int Port => ((IPEndPoint)Listener.LocalEndpoint).Port;

        public void Dispose() => Listener.Stop();
    }
}
