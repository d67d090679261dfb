/*
 * Checks that an RDP entry connects through the test SSH server as its proxy, and that the
 * connection is refused when the entry expects a different host key. A loopback listener stands
 * for the RDP host. Two entries point at its port: one expects the server's real MD5 fingerprint
 * and the other a different one. The entries are written into the repository before the program
 * starts, and the proxy password is set on the loaded copies. Each entry is then opened through
 * the console, and the test checks that the tunnel reaches the listener only for the matching
 * fingerprint.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecureStrings;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// RDP entries that connect through an SSH proxy: the test SSH server forwards to a listener of
    /// the test, or refuses a host key that is not the one the entry expects.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SshProxyTests
    {
        static LocalSecret ProxiedEntry(string name, int port, string fingerprint) => new LocalSecret
        {
            Id = Guid.NewGuid().ToString(),
            Name = name,
            Type = SecretType.RDP,
            Secret = new RdpSecret
            {
                ComputerName = "127.0.0.1",
                Port = port.ToString(),
                UseSshProxy = true,
                SshProxyHost = TestSshServer.Host,
                SshProxyPort = TestSshServer.Port,
                SshProxyUserName = TestSshServer.UserName,
                SshPublicKeyFingerPrint = fingerprint
            }
        };

        static void Connect(string name)
        {
            // The row is first selected, then found again and sent "open", which launches the
            // entry.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", name));
            HeadlessConsole.Type(ProgramRun.WaitFor("row", name), "open");
        }

        static void CloseSession(string name)
        {
            // Menu both tries View/Close and returns a reply; while that reply says the command is
            // disabled it is retried, at most 50 times 100 ms, about five seconds.
            for (var tries = 0; HeadlessConsole.Menu("View/Close").Contains("is disabled") && tries < 50; tries++)
            {
                Thread.Sleep(100);
            }
            // Passes once no tab with the entry's name is left; on failure the window dump is the
            // message.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("tab", name) < 0), HeadlessConsole.Windows());
        }

        [Fact]
        public void AnRdpEntryConnectsThroughTheSshProxyAndAWrongFingerprintIsRefused()
        {
            TestSshServer.EnsureRunning();
            // Port 0 lets the system pick a free loopback port, which the next lines read back.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Expected fingerprint of the second entry, in the same colon hex form as the
            // server's; the test needs it to differ from TestSshServer.Md5Fingerprint.
            const string wrongFingerprint = "00:11:22:33:44:55:66:77:88:99:aa:bb:cc:dd:ee:ff";
            try
            {
                var data = new LocalRepositoryData();
                data.Secrets.Add(ProxiedEntry("Proxied", port, TestSshServer.Md5Fingerprint));
                data.Secrets.Add(ProxiedEntry("Wrong Key", port, wrongFingerprint));
                // The repository is written into the data folder before the program starts;
                // disposing run at the end of the try block stops it.
                using var run = new ProgramRun(prepare: folder => ProgramRun.WriteRepository(folder, data));
                // Passwords are kept encrypted with the app's own key, so the proxy password is set on the loaded entries.
                foreach (var secret in ProgramRun.Repository.Secrets.Select(entry => (RdpSecret)entry.Secret))
                {
                    secret.SshProxyPassword = new SecStr(TestSshServer.Password);
                }
                HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));

                Connect("Proxied");
                // Accepting after Connect still works because the forwarded connection waits in
                // the listener's queue.
                var accepted = listener.AcceptTcpClientAsync();
                Assert.True(accepted.Wait(15000), "the tunnel did not reach the listener: " + HeadlessConsole.Windows());
                // Only the arrival of the connection matters here, so the accepted client is
                // closed at once.
                accepted.Result.Dispose();
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "label" && entry.Title.StartsWith("RDP Proxied 127.0.0.1:") && entry.Title.EndsWith(": connected"))), HeadlessConsole.Windows());
                Assert.DoesNotContain($"127.0.0.1:{port}:", HeadlessConsole.Windows());
                CloseSession("Proxied");

                Connect("Wrong Key");
                Assert.True(ProgramRun.WaitFor("label", "Unable to connect") >= 0, HeadlessConsole.Windows());
                // The refusal names both fingerprints: the one the entry expects and the one the
                // server sent.
                Assert.Contains($"The SSH proxy {TestSshServer.Host} presented an unexpected host key. Expected fingerprint {wrongFingerprint}, received {TestSshServer.Md5Fingerprint}.", HeadlessConsole.Windows());
                // Half a second gives a tunnel time to reach the listener, if one were opened,
                // before Pending is checked.
                Thread.Sleep(500);
                Assert.False(listener.Pending(), "a connection reached the listener despite the wrong fingerprint");
                // The error dialog is dismissed first, so that View/Close can act on the session.
                HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
                CloseSession("Wrong Key");
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }
    }
}
