using System;
using System.Linq;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecureStrings;
using AppKit;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// SSH sessions against the test sshd: the terminal, the sign-in ways and the prompt for what is missing.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SshSessionTests
    {
        static LocalSecret Entry(string name, string userName = null, string keyFile = null) => new LocalSecret
        {
            Id = Guid.NewGuid().ToString(),
            Name = name,
            Type = SecretType.SSH,
            Secret = new SshSecret { ComputerName = TestSshServer.Host, Port = TestSshServer.Port.ToString(), PrivateKeyFile = keyFile, CharacterSet = null },
            CredentialsType = userName == null ? CredentialsType.None : CredentialsType.Local,
            UserName = userName
        };

        static ProgramRun Start(params LocalSecret[] entries)
        {
            TestSshServer.EnsureRunning();
            var data = new LocalRepositoryData();
            data.Secrets.AddRange(entries);
            return new ProgramRun(prepare: folder => ProgramRun.WriteRepository(folder, data));
        }

        static void Open(string name)
        {
            HeadlessConsole.Click(ProgramRun.WaitFor("row", name));
            HeadlessConsole.Type(ProgramRun.WaitFor("row", name), "open");
        }

        static int Terminal() => HeadlessConsole.Controls().FirstOrDefault(entry => entry.Kind == "terminal")?.Index ?? -1;

        static bool TerminalShows(string text) => HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "terminal" && entry.Value.Contains(text)), 20000);

        [Fact]
        public void KeySessionRunsACommandInTheTerminal()
        {
            using var run = Start(Entry("Keyed", TestSshServer.UserName, TestSshServer.PrivateKeyPath));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Open("Keyed");
            Assert.True(TerminalShows("$"), HeadlessConsole.Windows() + string.Join("\n", HeadlessConsole.TakeErrors().Select(e => e.ToString())));
            HeadlessConsole.Type(Terminal(), "echo hel''lo");
            Assert.True(TerminalShows("\nhello"), HeadlessConsole.Windows());
        }
    }
}
