using System;
using System.IO;
using System.Linq;
using System.Threading;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.LocalStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// Starts the program in this process the way its start command does (the app's own Main on
    /// its own thread, on the headless host) and reads the main window through the console.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsTheLocalRepositoryInTheTreeAndTheConnectionsPane()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), "cm-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataFolder);
            var data = new LocalRepositoryData();
            data.Folders.Add(new LocalFolder { Id = Guid.NewGuid().ToString(), Name = "Servers" });
            data.Secrets.Add(new LocalSecret { Id = Guid.NewGuid().ToString(), Name = "Build host", Type = SecretType.RDP, Secret = new RdpSecret { Port = "3389" } });
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, Converters = { new StringEnumConverter() } };
            File.WriteAllText(Path.Combine(dataFolder, "ConnectionManager.dat"), JsonConvert.SerializeObject(data, settings));
            // The app's preferences move its data folder here and skip the update check at launch.
            var preferences = Path.Combine(dataFolder, "Preferences.json");
            File.WriteAllText(preferences, "{ \"Env.DataLocation\": " + JsonConvert.ToString(dataFolder) + ", \"Env.CheckUpdateOnStartup\": 0 }");
            Environment.SetEnvironmentVariable("DRATANOR_PREFERENCES_FILE", preferences);

            var launched = new ManualResetEventSlim();
            NSApplication.LaunchFinished += (sender, e) => launched.Set();
            var program = typeof(Mac.AppDelegate).Assembly.EntryPoint;
            new Thread(() => program.Invoke(null, new object[] { Array.Empty<string>() })) { IsBackground = true }.Start();
            try
            {
                Assert.True(launched.Wait(30000), "the program did not finish launching");
                Assert.True(HeadlessConsole.WaitFor(() => Row("Local Connections") >= 0), HeadlessConsole.Windows());

                // The tree's repository node opens onto its folder; selecting it fills the Connections pane.
                HeadlessConsole.Type(Row("Local Connections"), "toggle");
                Assert.True(HeadlessConsole.WaitFor(() => Row("  Servers") >= 0), HeadlessConsole.Windows());
                HeadlessConsole.Click(Row("Local Connections"));
                Assert.True(HeadlessConsole.WaitFor(() => Row("Servers") >= 0 && Row("Build host") >= 0), HeadlessConsole.Windows());
                Assert.Equal("RDP", HeadlessConsole.Controls().Single(control => control.Title == "Build host").Value);
                Assert.Empty(HeadlessConsole.TakeErrors());
            }
            finally
            {
                HeadlessConsole.Quit();
                if (NSApplication.WaitForExit(10000))
                {
                    Directory.Delete(dataFolder, true);
                }
            }
        }

        static int Row(string title) => HeadlessConsole.Find("row", title);
    }
}
