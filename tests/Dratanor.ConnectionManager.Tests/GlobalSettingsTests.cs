/*
 * Drives the program through the headless console to check the Global Settings dialog. Each test
 * starts its own ProgramRun, opens the dialog through OpenGlobalSettings, and finds pop-ups by an
 * item they offer through PopUp. One test saves a color depth and desktop size, reads them from
 * Settings.dat in the run's data folder, then checks that a new RDP connection's Display page
 * starts with them. The other checks the tab order after the tab title preference changes.
 */
using System.IO;
using System.Linq;
using AppKit;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The global settings, opened from the sidebar: the defaults saved there are those of new
    /// connections.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class GlobalSettingsTests
    {
        [Fact]
        public void SavedDefaultsAreKeptAndTakenByNewRdpConnections()
        {
            using var run = new ProgramRun();
            OpenGlobalSettings();
            // Typing an item's text into a pop-up picks that item; the same is done with "Display"
            // further down to switch pages.
            HeadlessConsole.Type(PopUp("True color (24 bit)"), "True color (24 bit)");
            HeadlessConsole.Type(PopUp("Size 1024 x 768"), "Size 1024 x 768");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            // Waiting for the dialog to close after Save means Settings.dat is read only once the
            // dialog has gone.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Global Settings") < 0), HeadlessConsole.Windows());
            var settings = File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat"));
            // The file stores enum names, so "True color (24 bit)" must appear as TrueColor24.
            Assert.Contains("\"ColorDepth\": \"TrueColor24\"", settings);
            Assert.Contains("\"DesktopSize\": \"Size1024x768\"", settings);

            // The new connection is made with the Local Connections row selected.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Menu("File/New RDP Connection");
            Assert.True(ProgramRun.WaitFor("label", "New RDP Connection") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Display|Local Resources"), "Display");
            // PopUp finds the same pop-up again by one of its items, and its Value must be the
            // default saved above.
            Assert.Equal("True color (24 bit)", HeadlessConsole.Controls().Single(control => control.Index == PopUp("True color (24 bit)")).Value);
            Assert.Equal("Size 1024 x 768", HeadlessConsole.Controls().Single(control => control.Index == PopUp("Size 1024 x 768")).Value);
            // Cancel keeps the connection from being saved; the wait makes sure the dialog is gone
            // before the run is disposed.
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Cancel"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "New RDP Connection") < 0), HeadlessConsole.Windows());
        }

        [Fact]
        public void PreviewTabMovesToTheEndAfterTheTitlesChange()
        {
            using var run = new ProgramRun("\"Settings.TabCount\": 3");
            OpenGlobalSettings();
            HeadlessConsole.Type(PopUp("Preferences"), "Preferences");
            // The wait in the next step holds until a tab carries the secret-name title, so the
            // new titles are in place before the order is checked.
            HeadlessConsole.Click(HeadlessConsole.Find("radio", "Secret name"));
            HeadlessConsole.Type(ProgramRun.WaitFor("tab", "Web server - web01.example.com"), "close");
            Assert.Equal("Web server - web01.example.com", HeadlessConsole.Controls().Last(control => control.Kind == "tab").Title);
            // Cancel leaves the preference unsaved, and the dialog must close before the run ends.
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Cancel"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Global Settings") < 0), HeadlessConsole.Windows());
        }

        /// <summary>Opens the global settings from the sidebar's Configurations.</summary>
        static void OpenGlobalSettings()
        {
            // The sidebar fills in after launch, so Configurations is waited for before it is
            // clicked.
            Assert.True(ProgramRun.WaitFor("item", "Configurations") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("item", "Configurations"));
            // Global Settings shows only once Configurations has been clicked, so it is waited for
            // too.
            HeadlessConsole.Click(ProgramRun.WaitFor("item", "Global Settings"));
            Assert.True(ProgramRun.WaitFor("label", "Global Settings") >= 0, HeadlessConsole.Windows());
        }

        /// <summary>The pop-up that offers the item.</summary>
        static int PopUp(string item) => HeadlessConsole.Controls().First(control => control.Kind == "popup" && control.Title.Split('|').Contains(item)).Index;
    }
}
