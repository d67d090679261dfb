/*
 * Drives the SSH connection dialogs through the program's menus and checks what they store in the
 * local repository. The first test seeds two SSH entries, bulk-edits their host, creates a third
 * entry with local credentials and edits it again. The second test checks the refusal of an
 * out-of-range tunnel port and of a missing host, then creates the entry. Store, Entry and Ssh
 * read the stored data back through the repository store resolved by MvvmCross. FieldAfter and
 * AddTunnel locate controls by their place in the console's control list. Both tests end by
 * asserting the console recorded no errors.
 */
using System.Linq;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.LocalStorage;
using AppKit;
using MvvmCross;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The SSH connection dialogs (create, edit, bulk edit), used from the program's menu.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SshDialogTests
    {
        /// <summary>
        /// Title of the credentials popup: its choices separated by |, the form Find is given for
        /// popups here.
        /// </summary>
        const string Credentials = "None|Local Credentials|Map Secret|Inherit From Folder";

        [Fact]
        public void SshConnectionsAreBulkEditedCreatedAndEdited()
        {
            // Bulk edit type 2 shows the host and port fields of the bulk dialog.
            using var run = new ProgramRun("\"Explorer.BulkEditType\": 2", dataFolder =>
            {
                var data = new LocalRepositoryData();
                // Alpha and Beta differ in port and font size, so the check after the bulk edit
                // can show both values were kept per entry.
                data.Secrets.Add(new LocalSecret { Id = "alpha", Name = "Alpha", Type = SecretType.SSH, Secret = new SshSecret { ComputerName = "alpha.local", Port = "22", CharacterSet = "Unicode (UTF - 8)", Font = "Menlo", FontSize = 12 } });
                data.Secrets.Add(new LocalSecret { Id = "beta", Name = "Beta", Type = SecretType.SSH, Secret = new SshSecret { ComputerName = "beta.local", Port = "2200", CharacterSet = "Unicode (UTF - 8)", Font = "Menlo", FontSize = 14 } });
                ProgramRun.WriteRepository(dataFolder, data);
            });
            Assert.True(HeadlessConsole.WaitFor(() => Row("Local Connections") >= 0), HeadlessConsole.Windows());
            HeadlessConsole.Click(Row("Local Connections"));
            Assert.True(HeadlessConsole.WaitFor(() => Row("Alpha") >= 0 && Row("Beta") >= 0), HeadlessConsole.Windows());

            // Both entries get one host (its box ticked); the port, not ticked, stays as it was.
            HeadlessConsole.Click(Row("Alpha"));
            HeadlessConsole.Type(Row("Beta"), "add");
            HeadlessConsole.Menu("Edit/Edit…");
            Assert.True(ProgramRun.WaitFor("label", "2 connections selected") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Advanced|Private Key"), "General");
            // Ticks the first checkbox on the General tab, which marks the host field.
            HeadlessConsole.Click(HeadlessConsole.Controls().First(control => control.Kind == "checkbox").Index);
            HeadlessConsole.Type(FieldAfter("Computer name"), "shared.local");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "2 connections selected") < 0), HeadlessConsole.Windows());
            // Only the host changes: Alpha keeps 22 and 12 and Beta keeps 2200 and 14, giving
            // "shared.local:22:12" and "shared.local:2200:14".
            Assert.Equal(new[] { "shared.local:22:12", "shared.local:2200:14" }, new[] { "Alpha", "Beta" }.Select(name => Ssh(name)).Select(ssh => $"{ssh.ComputerName}:{ssh.Port}:{ssh.FontSize}"));

            HeadlessConsole.Menu("File/New SSH Connection");
            Assert.True(ProgramRun.WaitFor("label", "New SSH Connection") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(FieldAfter("Connection name"), "Gamma");
            HeadlessConsole.Type(FieldAfter("Computer name"), "gamma.local");
            HeadlessConsole.Type(FieldAfter("Port"), "2222");
            // Choosing Local Credentials brings up the User Name field typed into next.
            HeadlessConsole.Type(HeadlessConsole.Find("popup", Credentials), "Local Credentials");
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "User Name"), "tester");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            Assert.True(HeadlessConsole.WaitFor(() => Row("Gamma") >= 0), HeadlessConsole.Windows());
            var gamma = Entry("Gamma");
            // The new entry stores the typed host, the port as the string "2222", Local
            // credentials and the user name.
            Assert.Equal(("gamma.local", "2222", CredentialsType.Local, "tester"), (Ssh("Gamma").ComputerName, Ssh("Gamma").Port, gamma.CredentialsType, gamma.UserName));

            HeadlessConsole.Click(Row("Gamma"));
            HeadlessConsole.Menu("Edit/Edit…");
            Assert.True(ProgramRun.WaitFor("label", "Edit SSH Connection") >= 0, HeadlessConsole.Windows());
            // The edit dialog opens with the stored host in the field after Computer name.
            Assert.Equal("gamma.local", HeadlessConsole.Controls().Single(control => control.Index == FieldAfter("Computer name")).Value);
            HeadlessConsole.Type(FieldAfter("Computer name"), "gamma2.local");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Edit SSH Connection") < 0), HeadlessConsole.Windows());
            Assert.Equal(("gamma2.local", "2222", "tester"), (Ssh("Gamma").ComputerName, Ssh("Gamma").Port, Entry("Gamma").UserName));
            // Three entries confirm that saving the edit updated Gamma instead of adding an entry.
            Assert.Equal(3, Store.Data.Secrets.Count);
            Assert.Empty(HeadlessConsole.TakeErrors());
        }

        [Fact]
        public void ATunnelWithAnInvalidPortAndAConnectionWithoutHostAreRefused()
        {
            using var run = new ProgramRun();
            Assert.True(HeadlessConsole.WaitFor(() => Row("Local Connections") >= 0), HeadlessConsole.Windows());
            HeadlessConsole.Click(Row("Local Connections"));
            HeadlessConsole.Menu("File/New SSH Connection");
            Assert.True(ProgramRun.WaitFor("label", "New SSH Connection") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(FieldAfter("Connection name"), "Delta");

            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Advanced|Private Key|Tunnels"), "Tunnels");
            // 70000 is above 65535, so adding the tunnel must show the range message.
            HeadlessConsole.Type(FieldAfter("Local port"), "70000");
            HeadlessConsole.Type(FieldAfter("Destination server"), "db");
            HeadlessConsole.Type(FieldAfter("Destination port"), "5432");
            HeadlessConsole.Click(AddTunnel());
            Assert.True(ProgramRun.WaitFor("label", "Local Port must be a number from 1 to 65535.") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(FieldAfter("Local port"), "8080");
            HeadlessConsole.Click(AddTunnel());
            // With 8080 the tunnel is added and listed as a button titled "8080  ->  db : 5432".
            Assert.True(ProgramRun.WaitFor("button", "8080  ->  db : 5432") >= 0, HeadlessConsole.Windows());
            // The range message is gone after the valid add.
            Assert.True(HeadlessConsole.Find("label", "Local Port must be a number from 1 to 65535.") < 0, HeadlessConsole.Windows());

            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            // Create without a host shows the host message, keeps the dialog open and stores
            // nothing.
            Assert.True(ProgramRun.WaitFor("label", "Enter the computer name or address.") >= 0, HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("label", "New SSH Connection") >= 0);
            Assert.Empty(Store.Data.Secrets);

            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Advanced|Private Key|Tunnels"), "General");
            HeadlessConsole.Type(FieldAfter("Computer name"), "delta.local");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            Assert.True(HeadlessConsole.WaitFor(() => Row("Delta") >= 0), HeadlessConsole.Windows());
            // The entry stores the single tunnel added, 8080 to db port 5432.
            Assert.Equal(new[] { "8080 db 5432" }, Ssh("Delta").Tunnels.Select(tunnel => $"{tunnel.LocalPort} {tunnel.DestinationServer} {tunnel.DestinationPort}"));
            Assert.Empty(HeadlessConsole.TakeErrors());
        }

        /// <summary>
        /// Resolved from the IoC provider on each access, so each read uses the store registered at
        /// that moment.
        /// </summary>
        static ILocalRepositoryStore Store => Mvx.IoCProvider.Resolve<ILocalRepositoryStore>();

        static LocalSecret Entry(string name) => Store.Data.Secrets.Single(secret => secret.Name == name);

        static SshSecret Ssh(string name) => (SshSecret)Entry(name).Secret;

        static int Row(string title) => HeadlessConsole.Find("row", title);

        /// <summary>The control listed right after the caption label (in the last window that has it).</summary>
        static int FieldAfter(string caption)
        {
            var controls = HeadlessConsole.Controls();
            // Last picks the caption in the last window that shows it.
            var label = controls.Last(control => control.Kind == "label" && control.Title == caption);
            // SkipWhile walks to that label by reference, and Skip(1) then First take the next
            // control. First throws when the label is the final control listed.
            return controls.SkipWhile(control => control != label).Skip(1).First().Index;
        }

        /// <summary>The add button of the tunnels tab, the last button of the dialog.</summary>
        static int AddTunnel() => HeadlessConsole.Controls().Last(control => control.Kind == "button").Index;
    }
}
