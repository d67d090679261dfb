/*
 * Drives the App menu's data location and application mode dialogs in a running program and checks
 * the files they write. Each test starts a ProgramRun seeded with one empty folder from Repository
 * and works the dialogs through HeadlessConsole. ClickWhenEnabled is used wherever a button
 * becomes enabled only later. The data location test ends with a second run pointed at the new
 * folder; the two mode tests share ChooseSecretServerMode, which stops at the backup step.
 */
using System;
using System.IO;
using System.Linq;
using AppKit;
using Dratanor.ConnectionManager.LocalStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The data folder, the application mode and the backup of the local connections, chosen from
    /// the App menu.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class LocalDataTests
    {
        [Fact]
        public void DataLocationMovesTheDataAndTheNextStartReadsItThere()
        {
            // The finally block removes this folder itself, since disposing a run deletes only
            // that run's own data folder.
            var newFolder = Path.Combine(Path.GetTempPath(), "cm-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository("Alpha"))))
                {
                    Assert.True(ProgramRun.WaitFor("row", "Local Connections") >= 0, HeadlessConsole.Windows());
                    HeadlessConsole.Menu("Dratanor Connection Manager/Select User Data Location…");
                    Assert.True(ProgramRun.WaitFor("label", "Data Location") >= 0, HeadlessConsole.Windows());
                    HeadlessConsole.Execute("file " + newFolder);
                    HeadlessConsole.Click(HeadlessConsole.Find("button", "Browse"));
                    HeadlessConsole.Click(HeadlessConsole.Controls().Last(control => control.Kind == "checkbox").Index);
                    ClickWhenEnabled("Save");
                    Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Data Location") < 0), HeadlessConsole.Windows());
                    // On failure, the message lists the files that did reach the new folder.
                    Assert.True(HeadlessConsole.WaitFor(() => new[] { "ConnectionManager.dat", "Settings.dat", "ConnectionManager.log" }.All(name => File.Exists(Path.Combine(newFolder, name)))), string.Join(", ", Directory.GetFiles(newFolder)));
                    // The preferences stay in the run's own folder, where ProgramRun wrote them,
                    // and now name the new folder.
                    Assert.True(HeadlessConsole.WaitFor(() => (string)JObject.Parse(File.ReadAllText(Path.Combine(run.DataFolder, "Preferences.json")))["Env.DataLocation"] == newFolder));
                }
                // dataLocation makes this run's preferences name the moved folder, while the run
                // still gets a fresh folder of its own for the preferences file.
                using (var next = new ProgramRun(dataLocation: newFolder))
                {
                    // Alpha can only come from the moved data, because the second run's own folder
                    // was not seeded.
                    Assert.Equal(new[] { "Alpha" }, ProgramRun.Repository.Folders.Select(folder => folder.Name));
                }
            }
            finally
            {
                if (Directory.Exists(newFolder))
                {
                    Directory.Delete(newFolder, true);
                }
            }
        }

        [Fact]
        public void ChosenApplicationModeIsKeptInTheSettings()
        {
            // The extra preference entry is passed into Preferences.json unchanged.
            using var run = new ProgramRun("\"Env.LockedModeEnabled\": 1", dataFolder => ProgramRun.WriteRepository(dataFolder, Repository("Alpha")));
            ChooseSecretServerMode();
            HeadlessConsole.Click(HeadlessConsole.Controls().Last(control => control.Kind == "checkbox").Index);
            ClickWhenEnabled("Next");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Back Up Local Connections") < 0), HeadlessConsole.Windows());
            // Polled until Settings.dat names the new mode.
            Assert.True(HeadlessConsole.WaitFor(() => (string)JObject.Parse(File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat")))["ApplicationMode"] == "SecretServer"));
            // With the last checkbox clicked and no file chosen, no backup is written into the
            // data folder.
            Assert.Empty(Directory.GetFiles(run.DataFolder, "*.backup.json"));
        }

        [Fact]
        public void BackupBeforeTheModeChangeHoldsTheEntries()
        {
            using var run = new ProgramRun("\"Env.LockedModeEnabled\": 1", dataFolder => ProgramRun.WriteRepository(dataFolder, Repository("Alpha")));
            ChooseSecretServerMode();
            // The backups subfolder does not exist beforehand, so reading the file later also
            // shows that its folder was created.
            var backupFile = Path.Combine(run.DataFolder, "backups", "connections.json");
            HeadlessConsole.Execute("file " + backupFile);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Browse"));
            ClickWhenEnabled("Next");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Back Up Local Connections") < 0), HeadlessConsole.Windows());
            // These match the settings ProgramRun.WriteRepository writes with, so the backup is
            // read in the same form the program keeps its repository.
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All, Converters = { new StringEnumConverter() } };
            var backup = JsonConvert.DeserializeObject<LocalRepositoryData>(File.ReadAllText(backupFile), settings);
            Assert.Equal(new[] { "Alpha" }, backup.Folders.Select(folder => folder.Name));
        }

        /// <summary>Chooses Secret Server in the App menu's mode dialog, which leads to the backup step.</summary>
        static void ChooseSecretServerMode()
        {
            // Waits for the main window before the menu is used.
            Assert.True(ProgramRun.WaitFor("row", "Local Connections") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Menu("Dratanor Connection Manager/Select Application Mode…");
            Assert.True(ProgramRun.WaitFor("label", "Welcome to Dratanor Connection Manager") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("radio", "Use connections from Secret Server"));
            ClickWhenEnabled("Next");
            Assert.True(ProgramRun.WaitFor("label", "Back Up Local Connections") >= 0, HeadlessConsole.Windows());
        }

        /// <summary>Clicks the dialog's button once it is enabled (the dialog enables it on the main thread).</summary>
        static void ClickWhenEnabled(string title)
        {
            // Polls the control list until a button with that title is enabled; Find below then
            // returns the first button listed with that title.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Kind == "button" && control.Title == title && control.Enabled)), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", title));
        }

        static LocalRepositoryData Repository(string folderName)
        {
            // One folder with a new random id and no entries.
            return new LocalRepositoryData { Folders = { new LocalFolder { Id = Guid.NewGuid().ToString(), Name = folderName } } };
        }
    }
}
