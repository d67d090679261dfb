/*
 * Runs the program against repositories written before start-up to check RDP sessions opened from
 * the local connections pane. Connections builds the repository, and each test passes it to
 * ProgramRun through prepare, so it is in place when the program starts. TestHost listeners give
 * the entries ports to reach, and accepted TCP connections prove that a session dialled them. Menu
 * retries an item while the console reports it disabled, since the menus follow the session state.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.LocalStorage;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// RDP sessions opened from the pane: their tabs and states, the recent history, the active
    /// sessions and the inactivity time.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SessionTests
    {
        static LocalRepositoryData Connections(params (string Name, int Port)[] entries)
        {
            var data = new LocalRepositoryData();
            data.Secrets.AddRange(entries.Select(entry => new LocalSecret { Id = Guid.NewGuid().ToString(), Name = entry.Name, Type = SecretType.RDP, Secret = new RdpSecret { ComputerName = "127.0.0.1", Port = entry.Port.ToString() } }));
            return data;
        }

        /// <summary>
        /// Selects the row, then sends open to it.
        /// </summary>
        static void Connect(string name)
        {
            HeadlessConsole.Click(ProgramRun.WaitFor("row", name));
            HeadlessConsole.Type(ProgramRun.WaitFor("row", name), "open");
        }

        /// <summary>Chooses a menu item once the menus let it (they follow the session's state); fails when it stays disabled.</summary>
        internal static void Menu(string path)
        {
            // Each HeadlessConsole.Menu call tries to choose the item, so the loop repeats only
            // while the reply says disabled. The assertion fails on the 51st try, after about 5 s
            // of 100 ms sleeps.
            for (var tries = 0; HeadlessConsole.Menu(path).Contains("is disabled"); tries++)
            {
                Assert.True(tries < 50, "menu item " + path + " stays disabled");
                Thread.Sleep(100);
            }
        }

        static bool Shows(string text) => HeadlessConsole.WaitFor(() => HeadlessConsole.Windows().Contains(text));

        [Fact]
        public void RdpSessionConnectsReconnectsGoesFullScreenShowsAmongActiveSessionsAndCloses()
        {
            using var host = new TestHost();
            var (listener, port) = (host.Listener, host.Port);
            using var run = new ProgramRun(prepare: folder => ProgramRun.WriteRepository(folder, Connections(("Lab", port))));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Connect("Lab");
            Assert.True(Shows($"RDP Lab 127.0.0.1:{port}: connected"), HeadlessConsole.Windows());
            // Accepts the session's first connection and disposes it at once, leaving the listener
            // free for the reconnect.
            using (listener.AcceptTcpClient())
            {
            }
            Menu("View/Reconnect");
            // A fresh connection within 10000 ms proves Reconnect dialled again.
            Assert.True(listener.AcceptTcpClientAsync().Wait(10000), "the session did not connect again");
            Assert.True(Shows("connected"), HeadlessConsole.Windows());
            Menu("View/Enter Full Screen");
            // The quoted "Full screen" must appear in the window dump.
            Assert.True(Shows("\"Full screen\""), HeadlessConsole.Windows());
            Menu("View/Exit Full Screen");
            // The Full screen label disappearing shows full screen was left.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Full screen") < 0), HeadlessConsole.Windows());

            HeadlessConsole.Click(HeadlessConsole.Find("item", "Active Sessions"));
            HeadlessConsole.Click(ProgramRun.WaitFor("region", "Lab"));
            Assert.True(Shows("connected"), HeadlessConsole.Windows());
            Menu("View/Close");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("tab", "Lab") < 0), HeadlessConsole.Windows());
            // After Close, the Lab region is gone and the Active Sessions list shows No active
            // sessions.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("region", "Lab") < 0 && HeadlessConsole.Find("label", "No active sessions") >= 0), HeadlessConsole.Windows());
        }

        [Fact]
        public void AClosedPortShowsTheConnectionErrorAndRecentListsTheLaunches()
        {
            // Binding port 0 lets the system pick a free port; stopping the listener leaves that
            // port with nothing listening, so the connection is refused.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var run = new ProgramRun(prepare: folder => ProgramRun.WriteRepository(folder, Connections(("Gone", closedPort))));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Connect("Gone");
            Assert.True(ProgramRun.WaitFor("label", "Unable to connect") >= 0, HeadlessConsole.Windows());
            // The error text must name the refusal.
            Assert.Contains("refused", HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            Menu("View/Close");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("tab", "Gone") < 0), HeadlessConsole.Windows());

            HeadlessConsole.Click(ProgramRun.WaitFor("item", "Recent"));
            // Recent lists the launch as a row titled Gone whose value mentions Local Connections.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "row" && entry.Title == "Gone" && entry.Value.Contains("Local Connections"))), HeadlessConsole.Windows());
            // Launching again from Recent must show the same connection error.
            HeadlessConsole.Type(HeadlessConsole.Find("row", "Gone"), "open");
            Assert.True(ProgramRun.WaitFor("label", "Unable to connect") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            Menu("View/Close");
        }

        [Fact]
        public void ClosingOneOfTwoSessionWindowsLeavesTheOthersSessionOpen()
        {
            using var first = new TestHost();
            using var second = new TestHost();
            using var run = new ProgramRun(prepare: folder => ProgramRun.WriteRepository(folder, Connections(("Lab One", first.Port), ("Lab Two", second.Port))));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Connect("Lab One");
            Assert.True(Shows($"RDP Lab One 127.0.0.1:{first.Port}: connected"), HeadlessConsole.Windows());
            // Returns to the Connections tab so the second row can be opened.
            HeadlessConsole.Click(HeadlessConsole.Find("tab", "Connections"));
            Connect("Lab Two");
            Assert.True(Shows($"RDP Lab Two 127.0.0.1:{second.Port}: connected"), HeadlessConsole.Windows());
            Menu("Window/Tabs in Separate Windows");
            // The tabs whose titles start with Lab must end up in two distinct windows.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Where(entry => entry.Kind == "tab" && entry.Title.StartsWith("Lab")).Select(entry => entry.Window).Distinct().Count() == 2), HeadlessConsole.Windows());

            // The window of the first session is closed, the second's was the last to be shown.
            HeadlessConsole.Close(HeadlessConsole.Controls().First(entry => entry.Kind == "tab" && entry.Title == "Lab One").Window);
            Assert.True(ProgramRun.WaitFor("label", "Close Sessions?") >= 0, HeadlessConsole.Windows());
            // Confirms the Close Sessions? prompt with the last listed Close button.
            HeadlessConsole.Click(HeadlessConsole.Controls().Last(entry => entry.Kind == "button" && entry.Title == "Close").Index);
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("tab", "Lab One") < 0), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("item", "Active Sessions"));
            // Only Lab Two remains among the active sessions.
            Assert.True(ProgramRun.WaitFor("region", "Lab Two") >= 0 && HeadlessConsole.Find("region", "Lab One") < 0, HeadlessConsole.Windows());
            Assert.True(Shows($"RDP Lab Two 127.0.0.1:{second.Port}: connected"), HeadlessConsole.Windows());
        }

        [Fact]
        public void LaunchConnectionsOnAFolderOfTheTreeOpensASessionOfEachOfItsEntries()
        {
            using var first = new TestHost();
            using var second = new TestHost();
            var data = Connections(("Lab One", first.Port), ("Lab Two", second.Port));
            // ToList copies the entries into the folder, so clearing the top-level list on the
            // next line leaves the folder's list intact.
            data.Folders.Add(new LocalFolder { Id = Guid.NewGuid().ToString(), Name = "Lab", Secrets = data.Secrets.ToList() });
            data.Secrets.Clear();
            using var run = new ProgramRun(prepare: folder => ProgramRun.WriteRepository(folder, data));
            // Toggling expands Local Connections, so the folder shows as the indented row "  Lab".
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Local Connections"), "toggle");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Lab"));
            HeadlessConsole.Type(HeadlessConsole.Find("row", "  Lab"), "menu");
            // Runs Launch Connections from the folder's context menu; the console reply must
            // contain picked.
            Assert.Contains("picked", HeadlessConsole.Execute("context Launch Connections"));
            // Each listener must accept within 10000 ms. Because of &&, the second wait runs only
            // if the first succeeds.
            Assert.True(first.Listener.AcceptTcpClientAsync().Wait(10000) && second.Listener.AcceptTcpClientAsync().Wait(10000), HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("tab", "Lab One") >= 0 && HeadlessConsole.Find("tab", "Lab Two") >= 0), HeadlessConsole.Windows());
        }

        [Fact]
        public void AnIdleSessionClosesWithTheNotice()
        {
            using var host = new TestHost();
            // The settings fragment sets the session inactivity timeout to 2, which the notice
            // below reports as 2 seconds.
            using var run = new ProgramRun("\"Env.SessionInactivityTimeout\": 2", folder => ProgramRun.WriteRepository(folder, Connections(("Idle", host.Port))));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Connect("Idle");
            Assert.True(ProgramRun.WaitFor("label", "The session “Idle” was closed after 2 seconds without activity.") >= 0, HeadlessConsole.Windows());
            // By the time the notice shows, the Idle tab is already gone.
            Assert.True(HeadlessConsole.Find("tab", "Idle") < 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
        }
    }
}
