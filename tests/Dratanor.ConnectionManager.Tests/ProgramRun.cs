using System;
using System.IO;
using System.Linq;
using System.Threading;
using AppKit;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// One run of the program in this process, the way its start command runs it (the app's own
    /// Main on its own thread, on the headless host), on a data folder of its own whose preferences
    /// skip the update check at launch. Disposing quits the program and removes the folder.
    /// </summary>
    public sealed class ProgramRun : IDisposable
    {
        private readonly Thread thread;

        /// <param name="preferences">More preference entries, as JSON members ("\"Key\": value").</param>
        /// <param name="prepare">Fills the data folder before the start.</param>
        /// <param name="dataLocation">The data folder the preferences name, when not the run's own.</param>
        public ProgramRun(string preferences = null, Action<string> prepare = null, string dataLocation = null)
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "cm-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            prepare?.Invoke(DataFolder);
            var preferencesFile = Path.Combine(DataFolder, "Preferences.json");
            File.WriteAllText(preferencesFile, "{ \"Env.DataLocation\": " + JsonConvert.ToString(dataLocation ?? DataFolder) + ", \"Env.CheckUpdateOnStartup\": 0" + (preferences is null ? string.Empty : ", " + preferences) + " }");
            Environment.SetEnvironmentVariable("DRATANOR_PREFERENCES_FILE", preferencesFile);

            var launched = new ManualResetEventSlim();
            EventHandler onLaunched = (sender, e) => launched.Set();
            NSApplication.LaunchFinished += onLaunched;
            var program = typeof(Mac.AppDelegate).Assembly.EntryPoint;
            thread = new Thread(() => program.Invoke(null, new object[] { Array.Empty<string>() })) { IsBackground = true };
            thread.Start();
            try
            {
                Assert.True(launched.Wait(30000), "the program did not finish launching");
            }
            finally
            {
                NSApplication.LaunchFinished -= onLaunched;
            }
        }

        public string DataFolder { get; }

        /// <summary>Writes the local repository of a data folder as the program keeps it.</summary>
        public static void WriteRepository(string dataFolder, LocalRepositoryData data)
        {
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, Converters = { new StringEnumConverter() } };
            File.WriteAllText(Path.Combine(dataFolder, "ConnectionManager.dat"), JsonConvert.SerializeObject(data, settings));
        }

        /// <summary>The local repository as the running program holds it.</summary>
        public static LocalRepositoryData Repository => Mvx.IoCProvider.Resolve<ILocalRepositoryStore>().Data;

        /// <summary>The index of the first listed control of that kind whose title is that text, once there is one (-1 after 10 s).</summary>
        public static int WaitFor(string kind, string title)
        {
            HeadlessConsole.WaitFor(() => HeadlessConsole.Find(kind, title) >= 0);
            return HeadlessConsole.Find(kind, title);
        }

        public void Dispose()
        {
            // A dialog that is closing leaves the app's presenter first (it outlives the run).
            HeadlessConsole.WaitFor(() => !Mac.AppPresenter.DialogShown, 2000);
            HeadlessConsole.Quit();
            // With sessions open the program asks before it ends.
            if (HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Close Sessions?") >= 0, 1000))
            {
                HeadlessConsole.Click(HeadlessConsole.Controls().Last(entry => entry.Title == "Close").Index);
            }
            if (thread.Join(10000))
            {
                Directory.Delete(DataFolder, true);
            }
        }
    }

    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ProgramCollection
    {
        /// <summary>The program runs once at a time in a process: its tests share this collection.</summary>
        public const string Name = "Program";
    }
}
