using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Managers;
using Foundation;
using MvvmCross;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The dialogs the native DialogProvider shows (About, notices, errors) and the IAlert "What's
    /// new", used from the program's menu and start.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class DialogTests
    {
        const string AppMenu = "Dratanor Connection Manager/";

        [Fact]
        public void AboutShowsTheBundleVersionAndCloses()
        {
            using var run = new ProgramRun();
            HeadlessConsole.Menu(AppMenu + "About Dratanor Connection Manager");
            var version = NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString").ToString();
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Kind == "label" && control.Title.StartsWith(version + " ("))), HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("link", "Release Notes") >= 0, HeadlessConsole.Windows());

            HeadlessConsole.Click(HeadlessConsole.Find("button", "Close"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("link", "Release Notes") < 0 && !Mac.AppPresenter.DialogShown), HeadlessConsole.Windows());
        }

        [Fact]
        public void UpdateCheckNoticesANewVersionTheLatestVersionAndANetworkError()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var feedVersion = "99.1";
            using var server = new HttpListener { Prefixes = { $"http://127.0.0.1:{port}/" } };
            server.Start();
            // The feed server ends with the listener; its last wait is observed here, not reported by the app.
            _ = Task.Run(async () =>
            {
                while (server.IsListening)
                {
                    var waiting = server.GetContextAsync();
                    var context = await waiting.ContinueWith(task => task.Exception == null && task.IsCompletedSuccessfully ? task.Result : null);
                    if (context == null)
                    {
                        return;
                    }
                    var feed = Encoding.UTF8.GetBytes($"<update><version>{feedVersion}</version><url>http://127.0.0.1:{port}/setup.dmg</url><changelog>Faster tree loading.</changelog></update>");
                    context.Response.OutputStream.Write(feed);
                    context.Response.Close();
                }
            });
            using var run = new ProgramRun($"\"Env.UpdateUrl\": \"http://127.0.0.1:{port}/LatestVersionMacOS.xml\"");

            HeadlessConsole.Menu(AppMenu + "Check for Updates…");
            Assert.True(ProgramRun.WaitFor("label", "Faster tree loading.") >= 0, HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("button", "Download") >= 0);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Skip"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Faster tree loading.") < 0), HeadlessConsole.Windows());

            feedVersion = NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString").ToString();
            HeadlessConsole.Menu(AppMenu + "Check for Updates…");
            Assert.True(ProgramRun.WaitFor("label", "You have the latest version.") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "You have the latest version.") < 0), HeadlessConsole.Windows());

            server.Stop();
            HeadlessConsole.Menu(AppMenu + "Check for Updates…");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Title.StartsWith("Unable to check for updates. Network error"))), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            Assert.True(HeadlessConsole.WaitFor(() => !Mac.AppPresenter.DialogShown), HeadlessConsole.Windows());
        }

        [Fact]
        public void WhatsNewShowsOnceAtTheFirstStartOfANewVersion()
        {
            string settings;
            using (var run = new ProgramRun(prepare: dataFolder => File.WriteAllText(Path.Combine(dataFolder, "Settings.dat"), "{ \"LastVersion\": \"0.9\" }")))
            {
                Assert.True(ProgramRun.WaitFor("label", "Welcome to the new version") >= 0, HeadlessConsole.Windows());
                HeadlessConsole.Click(HeadlessConsole.Find("button", "Continue"));
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Welcome to the new version") < 0), HeadlessConsole.Windows());
                settings = File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat"));
            }
            Assert.Equal(Mac.AppDelegate.AppVersion, (string)JObject.Parse(settings)["LastVersion"]);

            using (new ProgramRun(prepare: dataFolder => File.WriteAllText(Path.Combine(dataFolder, "Settings.dat"), settings)))
            {
                Assert.False(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Welcome to the new version") >= 0, 2000), HeadlessConsole.Windows());
            }
        }

        [Fact]
        public void ErrorsShowInTheErrorDialogAndDetailedErrorsInTheSmartErrorDialog()
        {
            using var run = new ProgramRun();
            var errors = Mvx.IoCProvider.Resolve<IErrorProcessingManager>();

            errors.ProcessUnhandledException(new InvalidOperationException("The tree could not be read."));
            Assert.True(ProgramRun.WaitFor("label", "The tree could not be read.") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Close"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "The tree could not be read.") < 0), HeadlessConsole.Windows());

            // While the first dialog's navigation ends, a second error is only logged: report it until it shows.
            var request = new ErrorDialogRequest("The host refused the connection.", details: "port 3389 closed", link: "https://docs.example/errors", linkText: "Learn more");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "port 3389 closed") >= 0 || Report(() => errors.ProcessError(request))), HeadlessConsole.Windows());
            Assert.True(ProgramRun.WaitFor("label", "port 3389 closed") >= 0, HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("label", "Error") >= 0 && HeadlessConsole.Find("link", "Learn more") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Close"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "port 3389 closed") < 0), HeadlessConsole.Windows());
        }

        static bool Report(Action report)
        {
            report();
            return false;
        }
    }
}
