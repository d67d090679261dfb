/*
 * Starts the program on a repository with one folder and one RDP entry, then checks through the
 * console that the tree shows the repository node, expands to the folder, and that selecting the
 * node lists both items in the Connections pane with no errors.
 */
using System;
using System.Linq;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.LocalStorage;
using AppKit;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// Starts the program and reads the main window through the console.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheLocalRepositoryInTheTreeAndTheConnectionsPane()
        {
            using var run = new ProgramRun(prepare: dataFolder =>
            {
                var data = new LocalRepositoryData();
                data.Folders.Add(new LocalFolder { Id = Guid.NewGuid().ToString(), Name = "Servers" });
                data.Secrets.Add(new LocalSecret { Id = Guid.NewGuid().ToString(), Name = "Build host", Type = SecretType.RDP, Secret = new RdpSecret { Port = "3389" } });
                ProgramRun.WriteRepository(dataFolder, data);
            });
            // Start-up is over once the repository node is in the tree.
            Assert.True(HeadlessConsole.WaitFor(() => Row("Local Connections") >= 0), HeadlessConsole.Windows());

            // The tree's repository node opens onto its folder; selecting it fills the Connections pane.
            HeadlessConsole.Type(Row("Local Connections"), "toggle");
            // The two leading spaces mark the folder as an indented child row in the tree.
            Assert.True(HeadlessConsole.WaitFor(() => Row("  Servers") >= 0), HeadlessConsole.Windows());
            HeadlessConsole.Click(Row("Local Connections"));
            // In the Connections pane the folder and the entry appear without indentation.
            Assert.True(HeadlessConsole.WaitFor(() => Row("Servers") >= 0 && Row("Build host") >= 0), HeadlessConsole.Windows());
            // An entry with only a port set shows its type, two empty columns, "No" and an empty
            // last column.
            Assert.Equal("RDP |  |  | No | ", HeadlessConsole.Controls().Single(control => control.Title == "Build host").Value);
            // TakeErrors returns the errors the program collected, which must be none.
            Assert.Empty(HeadlessConsole.TakeErrors());
        }

        /// <summary>
        /// Index of the row with that title, or negative when there is none.
        /// </summary>
        static int Row(string title) => HeadlessConsole.Find("row", title);
    }
}
