/*
 * Drives the import and export menus of a running program and checks the repository and the
 * failure report afterwards. The UI tests start a ProgramRun and hand a path to HeadlessConsole's
 * file command before a Browse or import step. Once the summary dialog is closed, they read the
 * result through ProgramRun.Repository. Import and Close hold the shared ending: Import retries a
 * disabled menu item until the previous import's command ends, and Close waits for the summary,
 * dismisses it and waits for it to go. The last test calls ConnectionFiles.ReadCsv directly,
 * without the UI.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.LocalStorage;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// File > Export… and File > Import, each import ending in its summary.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class ImportExportTests
    {
        /// <summary>
        /// Servers holds two connections and Archive is empty; exporting Servers and importing it
        /// into Archive must reproduce the folder one level down.
        /// </summary>
        [Fact]
        public void ExportedFolderImportsIntoAnotherFolder()
        {
            var data = new LocalRepositoryData();
            data.Folders.Add(new LocalFolder { Id = Guid.NewGuid().ToString(), Name = "Servers", Secrets = { new LocalSecret { Id = Guid.NewGuid().ToString(), Name = "Web01", Type = SecretType.RDP, Secret = new RdpSecret { ComputerName = "10.0.0.5", Port = "3389" } }, new LocalSecret { Id = Guid.NewGuid().ToString(), Name = "Shell", Type = SecretType.SSH, Secret = new SshSecret { ComputerName = "127.0.0.1", Port = "22" } } } });
            data.Folders.Add(new LocalFolder { Id = Guid.NewGuid().ToString(), Name = "Archive" });
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, data));
            // The file sits inside the run's data folder, so it is removed along with that folder
            // when the run is disposed.
            var exportFile = Path.Combine(run.DataFolder, "export.json");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Servers"));
            HeadlessConsole.Menu("File/Export");
            // The path is handed to the console before Browse is clicked, and the export counts as
            // done once the file exists.
            HeadlessConsole.Execute("file " + exportFile);
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Browse"));
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Export"));
            Assert.True(HeadlessConsole.WaitFor(() => File.Exists(exportFile)), HeadlessConsole.Windows());

            HeadlessConsole.Type(HeadlessConsole.Find("row", "Local Connections"), "toggle");
            // Selecting Archive makes it the import's target, as the assertion on its subfolder
            // below shows.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Archive"));
            // Three items: the Servers folder counts along with its two connections.
            Import("Dratanor Connection Manager (.json)", exportFile, "3 items imported.");
            // Single on Archive's subfolders also proves nothing else was imported into it.
            var archive = ProgramRun.Repository.Folders.Single(folder => folder.Name == "Archive").Folders.Single();
            Assert.Equal("Servers", archive.Name);
            // The names are sorted, so the check does not depend on the order in which the import
            // adds them.
            Assert.Equal(new[] { "Shell", "Web01" }, archive.Secrets.Select(secret => secret.Name).OrderBy(name => name));
        }

        [Fact]
        public void ExportWithPasswordsImportsThemOnAnotherMachine()
        {
            // The export lives in the temporary folder rather than a run's data folder, because it
            // must outlive the first run and be read by the second.
            var exportFile = Path.Combine(Path.GetTempPath(), "cm-test-" + Guid.NewGuid().ToString("N") + ".json");
            // The second run's keychain file shares the export's random name, so the finally block
            // can remove both.
            var keychain = Path.ChangeExtension(exportFile, ".keychain");
            try
            {
                using (var run = new ProgramRun())
                {
                    HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
                    HeadlessConsole.Menu("File/New RDP Connection");
                    Assert.True(ProgramRun.WaitFor("label", "New RDP Connection") >= 0, HeadlessConsole.Windows());
                    HeadlessConsole.Type(HeadlessConsole.Find("label", "Connection name") + 1, "Web01");
                    HeadlessConsole.Type(HeadlessConsole.Find("label", "Computer name") + 1, "10.0.0.5");
                    // Local Credentials is chosen so the entry carries a user name and password to
                    // export.
                    HeadlessConsole.Type(HeadlessConsole.Find("popup", "None|Local Credentials|Map Secret|Inherit From Folder"), "Local Credentials");
                    HeadlessConsole.Type(HeadlessConsole.Find("textfield", "User Name"), "alice");
                    HeadlessConsole.Type(HeadlessConsole.Find("secure", "Password"), "S3cret-Pass");
                    HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
                    HeadlessConsole.Click(ProgramRun.WaitFor("row", "Web01"));
                    HeadlessConsole.Menu("File/Export");
                    HeadlessConsole.Execute("file " + exportFile);
                    HeadlessConsole.Click(ProgramRun.WaitFor("button", "Browse"));
                    // The control right after the Export passwords label is clicked so the
                    // password goes into the file.
                    HeadlessConsole.Click(HeadlessConsole.Find("label", "Export passwords") + 1);
                    HeadlessConsole.Click(HeadlessConsole.Find("button", "Export"));
                    Assert.True(HeadlessConsole.WaitFor(() => File.Exists(exportFile)), HeadlessConsole.Windows());
                }
                // Another machine (a fresh HOME): a keychain of its own, without this one's key.
                Environment.SetEnvironmentVariable("DRATANOR_KEYCHAIN", keychain);
                using (var run = new ProgramRun())
                {
                    HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
                    // One item: the single connection, with no folder around it.
                    Import("Dratanor Connection Manager (.json)", exportFile, "1 items imported.");
                    var web = ProgramRun.Repository.Secrets.Single();
                    // The password reads back as typed on a run whose keychain is a new file, so
                    // it came from the export file.
                    Assert.Equal(("Web01", "alice", "S3cret-Pass"), (web.Name, web.UserName, web.Password.GetPlainText()));

                    // An entry that cannot be read counts as failed, with its reason.
                    File.WriteAllText(exportFile, File.ReadAllText(exportFile).Replace("\"S3cret-Pass\"", "42"));
                    // Swapping the quoted password for the bare number 42 keeps the JSON readable
                    // but gives the field the wrong type.
                    Import("Dratanor Connection Manager (.json)", exportFile, "0 items imported, 1 items failed.");
                    // The reason is written to ImportFailed.txt in the running program's data
                    // folder.
                    Assert.Contains("Password: A secure string is stored as a string, not as Integer", File.ReadAllText(Path.Combine(run.DataFolder, "ImportFailed.txt")));
                }
            }
            finally
            {
                // The variable is cleared so it does not carry into later runs in the process;
                // File.Delete raises no error for a missing file, so cleanup also runs through
                // when the export never happened.
                Environment.SetEnvironmentVariable("DRATANOR_KEYCHAIN", null);
                File.Delete(exportFile);
                File.Delete(keychain);
            }
        }

        [Fact]
        public void RdpRdcManAndDevolutionsFilesImportAndAFileOfTheWrongKindIsReported()
        {
            using var run = new ProgramRun();
            // The .rdp file gives host and port in one full address line, and the entry takes its
            // name, Build host, from the file name.
            var rdp = Path.Combine(run.DataFolder, "Build host.rdp");
            File.WriteAllText(rdp, "full address:s:10.1.1.1:3390\nusername:s:alice\nredirectclipboard:i:1\naudiomode:i:2\n");
            var rdg = Path.Combine(run.DataFolder, "servers.rdg");
            // The RDCMan group Web holds two servers: the first has a display name and logon
            // credentials, the second only a host name.
            File.WriteAllText(rdg, "<RDCMan><file><properties><name>servers</name></properties><group><properties><name>Web</name></properties>"
                + "<server><properties><name>web1.local</name><displayName>Web 1</displayName></properties><logonCredentials><userName>bob</userName><domain>CORP</domain></logonCredentials></server>"
                + "<server><properties><name>web2.local</name></properties></server></group></file></RDCMan>");
            var rdm = Path.Combine(run.DataFolder, "sessions.rdm");
            // The Devolutions list has a Group entry Linux, an SSH session Jump that names Linux
            // as its group, and a web browser session.
            File.WriteAllText(rdm, "<ArrayOfConnection><Connection><ConnectionType>Group</ConnectionType><Name>Linux</Name></Connection>"
                + "<Connection><ConnectionType>SSHShell</ConnectionType><Name>Jump</Name><Group>Linux</Group><Terminal><Host>jump.local</Host><HostPort>2222</HostPort><Username>root</Username></Terminal></Connection>"
                + "<Connection><ConnectionType>WebBrowser</ConnectionType><Name>Portal</Name></Connection></ArrayOfConnection>");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));

            // The .rdp import opens its own dialog with Browse and Import buttons, so it does not
            // go through the Import helper.
            HeadlessConsole.Menu("File/Import/Remote Desktop (.rdp)");
            HeadlessConsole.Execute("file " + rdp);
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Browse"));
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Import"));
            Close("1 items imported.");
            var host = ProgramRun.Repository.Secrets.Single(secret => secret.Name == "Build host");
            Assert.Equal(("10.1.1.1", "3390", "alice"), (((RdpSecret)host.Secret).ComputerName, ((RdpSecret)host.Secret).Port, host.UserName));

            // Three items: the Web folder and its two servers.
            Import("RDCMan (.rdg)", rdg, "3 items imported.");
            var web = ProgramRun.Repository.Folders.Single(folder => folder.Name == "Web");
            // A display name is used where there is one; web2.local has none and keeps its host
            // name, and the order follows the file.
            Assert.Equal(new[] { "Web 1", "web2.local" }, web.Secrets.Select(secret => secret.Name));
            Assert.Equal("bob", web.Secrets[0].UserName);

            // The web session is not an RDP or SSH session: it is reported, the rest still imports.
            Import("Devolutions (.rdm)", rdm, "2 items imported, 1 items failed.");
            // The two imported items are the Linux folder and Jump inside it, with the port taken
            // from HostPort.
            Assert.Equal(("jump.local", "2222"), (((SshSecret)ProgramRun.Repository.Folders.Single(folder => folder.Name == "Linux").Secrets.Single().Secret).ComputerName, ((SshSecret)ProgramRun.Repository.Folders.Single(folder => folder.Name == "Linux").Secrets.Single().Secret).Port));

            // The .rdm file given to the RDCMan importer fails as a single item, and the report
            // names the file.
            Import("RDCMan (.rdg)", rdm, "0 items imported, 1 items failed.");
            Assert.Contains("sessions.rdm: This is not an RDCMan file", File.ReadAllText(Path.Combine(run.DataFolder, "ImportFailed.txt")));
        }

        [Fact]
        public void CsvRowsImportAsConnectionsOnceTheRequiredFieldsAreMatched()
        {
            using var run = new ProgramRun();
            var csv = Path.Combine(run.DataFolder, "hosts.csv");
            File.WriteAllText(csv, "Name\tHost\tPort\tUser name\tFolder\n\"Jump\thost\"\tjump.local\t2222\troot\tLinux/Edge\nBroken\t\"x\"y\t22\t\t\nBuild\tbuild.local\t\t\t\n");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Execute("file " + csv);
            HeadlessConsole.Menu("File/Import/CSV (.csv)");
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Browse"));
            // SSH applies to every row, and Tab matches the file's delimiter.
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "RDP|SSH"), "SSH");
            HeadlessConsole.Click(HeadlessConsole.Find("radio", "Tab"));
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Next"));

            // Without the header row no field is matched, and Finish is refused until Name and Host are.
            HeadlessConsole.Click(ProgramRun.WaitFor("label", "First row is a header") + 1);
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Finish"));
            Assert.True(ProgramRun.WaitFor("label", "Choose a CSV field for each parameter marked *.") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("label", "First row is a header") + 1);
            // With the header back, the preview shows the quoted name with its tab kept.
            Assert.True(ProgramRun.WaitFor("label", "Jump\thost") >= 0, HeadlessConsole.Windows());
            // A column chosen by hand in a row's pop-up is the one mapped, not the one after it.
            HeadlessConsole.Type(HeadlessConsole.Find("label", "Port") + 1, "Port");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Finish"));

            Close("4 items imported, 1 items failed.");
            Assert.Contains("Line 3: text after a closing quote", File.ReadAllText(Path.Combine(run.DataFolder, "ImportFailed.txt")));
            // Linux/Edge in the Folder column becomes Edge nested inside Linux.
            var jump = ProgramRun.Repository.Folders.Single(folder => folder.Name == "Linux").Folders.Single(folder => folder.Name == "Edge").Secrets.Single();
            Assert.Equal(("Jump\thost", SecretType.SSH, "jump.local", "2222", "root"), (jump.Name, jump.Type, ((SshSecret)jump.Secret).ComputerName, ((SshSecret)jump.Secret).Port, jump.UserName));
            // Build had an empty Port column and ends up with 22 for SSH.
            Assert.Equal("22", ((SshSecret)ProgramRun.Repository.Secrets.Single(secret => secret.Name == "Build").Secret).Port);
        }

        [Fact]
        public void CsvQuotedFieldsHoldDelimitersLineBreaksAndQuotesAndABadRecordIsReportedAlone()
        {
            var records = ConnectionFiles.ReadCsv("a,\"b,\r\nc \"\"d\"\"\",e\r\n\r\n\"f\" g,h\nx\"y,z\n\"open,i", ',');
            // Each record keeps the line it starts on, so the record after the two-line one is
            // numbered 4, not 3.
            Assert.Equal(new[] { 1, 4, 5, 6 }, records.Select(record => record.Line));
            Assert.Equal(new[] { "a", "b,\r\nc \"d\"", "e" }, records[0].Fields);
            Assert.Null(records[0].Error);
            // Bad records come back with their error rather than stopping the read, so each is
            // reported on its own.
            Assert.Equal(new[] { "Line 4: text after a closing quote", "Line 5: a quote inside a field that is not quoted", "Line 6: a quoted field is not closed" }, records.Skip(1).Select(record => record.Error));

            var failures = new System.Collections.Generic.List<string>();
            var columns = new System.Collections.Generic.Dictionary<string, int> { ["Name"] = 0, ["Host"] = 1, ["Port"] = 2 };
            // This overload expects 3 fields per record and maps columns through the dictionary.
            // Here web has an empty port, short has 2 fields, the third record has no name and bad
            // has port 70000, so only web becomes an entry; the trailing newline adds no record.
            var document = ConnectionFiles.ReadCsv(ConnectionFiles.ReadCsv("web,w.local,\nshort,s.local\n,n.local,1\nbad,b.local,70000\n", ','), 3, SecretType.RDP, columns, failures);
            // An empty port on an RDP row falls back to 3389.
            Assert.Equal(("web", "3389"), (document.Secrets.Single().Name, ((RdpSecret)document.Secrets.Single().Secret).Port));
            // Failures carry the record's line number and are collected in the list passed in.
            Assert.Equal(new[] { "Line 2: 2 fields where 3 were expected", "Line 3: no name or host", "Line 4: the port \"70000\" is not a number from 1 to 65535" }, failures);
        }

        /// <summary>Imports a file through the File > Import item and closes the summary that tells it.</summary>
        static void Import(string item, string file, string summary)
        {
            // The path goes to the console first, because the menu call in the loop condition is
            // itself what starts the import.
            HeadlessConsole.Execute("file " + file);
            // The item comes back once the last import's command has ended.
            for (var tries = 0; HeadlessConsole.Menu("File/Import/" + item).Contains("is disabled") && tries < 50; tries++)
            {
                // The condition retries the item every 100 ms, up to 50 times or about 5 s; Close
                // then fails if the summary never appears.
                Thread.Sleep(100);
            }
            Close(summary);
        }

        /// <summary>
        /// Waiting for the summary to disappear stops a following call from matching this dialog
        /// when the next summary has the same text.
        /// </summary>
        static void Close(string summary)
        {
            Assert.True(ProgramRun.WaitFor("label", summary) >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", summary) < 0), HeadlessConsole.Windows());
        }
    }
}
