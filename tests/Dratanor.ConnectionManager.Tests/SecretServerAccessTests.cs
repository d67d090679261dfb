/*
 * Each test starts a TestHost, a TestSecretServer loaded with the sample data, and a ProgramRun,
 * then signs in and expands the vault's Servers folder. The sample data's host address is
 * rewritten to the TestHost's port, which is how Opened can recognise a session as connected. The
 * tests open secrets that carry an access rule and answer the dialog that rule brings up. Some
 * tests also call the server directly, through SecretServerClient or raw HTTP as a second user, to
 * check what the server holds.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using AppKit;
using Foundation;
using Dratanor.ConnectionManager.SecretServer.Services;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// Secrets whose access rule the Secret Server enforces (sample secrets 10-14) open after the
    /// dialog of their rule has met it.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public sealed class SecretServerAccessTests : IDisposable
    {
        /// <summary>
        /// The host is created first because its port goes into the server's data.
        /// </summary>
        private readonly TestHost host = new TestHost();
        private readonly TestSecretServer server;
        private readonly ProgramRun run;

        public SecretServerAccessTests()
        {
            server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("127.0.0.1:33890", "127.0.0.1:" + host.Port));
            run = new ProgramRun();
            server.SignIn();
            // The command "toggle" expands the Vault row; the two leading spaces belong to the
            // nested folder row's text.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Vault"), "toggle");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Servers"));
        }

        [Fact]
        public void CommentWithTicketAndDoubleLockPasswordOpenTheirSecrets()
        {
            Open("Ops Comment");
            Assert.True(ProgramRun.WaitFor("label", "Comment Required") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(FieldAfter("Comment"), "Restart the service");
            // This first Save carries only the comment.
            HeadlessConsole.Click(Last("Save"));
            // The ticket system requires a ticket number: the dialog stays.
            Assert.False(Opened("Ops Comment", 1500), HeadlessConsole.Windows());
            // The asterisk is part of the label's caption, marking the ticket number as required.
            HeadlessConsole.Type(FieldAfter("Ticket number *"), "INC-42");
            HeadlessConsole.Click(Last("Save"));
            Assert.True(Opened("Ops Comment"), HeadlessConsole.Windows());

            Open("Ops DoubleLock");
            Assert.True(ProgramRun.WaitFor("label", "DoubleLock Password") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(FieldAfter("DoubleLock password"), "wrong");
            HeadlessConsole.Click(Last("Continue"));
            // Waiting for the 403 in the server's output proves the wrong password reached the
            // server before the test checks that no session opened.
            Assert.True(HeadlessConsole.WaitFor(() => server.Output.Contains("POST /secrets/13/doublelock 403")), server.Output);
            Assert.False(Opened("Ops DoubleLock", 1000), HeadlessConsole.Windows());
            // The same dialog takes a second try.
            HeadlessConsole.Type(FieldAfter("DoubleLock password"), "Lock-Pass3");
            HeadlessConsole.Click(Last("Continue"));
            Assert.True(Opened("Ops DoubleLock"), HeadlessConsole.Windows() + server.Output);
        }

        [Fact]
        public void CheckedOutSecretOpensForTheUserUntilCheckedIn()
        {
            Open("Ops Checkout");
            Assert.True(ProgramRun.WaitFor("label", "Check Out Required") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(Last("Check Out"));
            Assert.True(Opened("Ops Checkout"), HeadlessConsole.Windows());
            // Another user sees it checked out by alice.
            var client = new SecretServerClient();
            // A second user signs in, with password and PIN, to see the secret from outside the
            // program.
            var bob = client.SignIn(server.Url, "bob", "Bob-Pass2", null, "246810").Result;
            // Wait wraps the task's failure in AggregateException; the inner SecretServerException
            // carries the refusal code, and its message names the user holding the checkout.
            var refused = Assert.Throws<AggregateException>(() => client.GetSecret(server.Url, bob, 11).Wait()).InnerException as SecretServerException;
            Assert.Equal("CheckedOut", refused?.Code);
            Assert.Contains("alice", refused.Message);

            // Refresh reads the secret again, so the panel shows its checkout state.
            HeadlessConsole.Click(ProgramRun.WaitFor("tab", "Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Refresh"));
            // Read again, the secret is checked out by alice: the panel offers no check-out.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("button", "Check Out") < 0), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Check In"));
            Assert.True(HeadlessConsole.WaitFor(() => server.Output.Contains("POST /secrets/11/checkin 200")), server.Output);
            Assert.True(ProgramRun.WaitFor("button", "Check Out") >= 0, HeadlessConsole.Windows());
            // Checked in, bob may check it out himself.
            refused = Assert.Throws<AggregateException>(() => client.GetSecret(server.Url, bob, 11).Wait()).InnerException as SecretServerException;
            // After check-in the refusal changes to CheckOutRequired, meaning no one holds the
            // secret anymore.
            Assert.Equal("CheckOutRequired", refused?.Code);
        }

        [Fact]
        public void AccessRequestWaitsForTheApproverAndCanBeCanceled()
        {
            // Fills the Request Access dialog: the last pop-up listed is the dialog's duration,
            // set to "Four Hours".
            void Request()
            {
                Assert.True(ProgramRun.WaitFor("label", "Request Access") >= 0, HeadlessConsole.Windows());
                HeadlessConsole.Type(HeadlessConsole.Controls().Last(control => control.Kind == "popup").Index, "Four Hours");
                HeadlessConsole.Type(FieldAfter("Reason"), "Patch night");
                HeadlessConsole.Click(Last("Submit"));
                Assert.True(ProgramRun.WaitFor("label", "Access Request Pending") >= 0, HeadlessConsole.Windows());
                HeadlessConsole.Click(Last("OK"));
            }
            Open("Ops Approval");
            Request();
            // Refresh makes the panel show the pending request and its Cancel Request button.
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Refresh"));
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Cancel Request"));
            // Canceled, the panel offers a new request.
            Assert.True(ProgramRun.WaitFor("button", "Request Access") >= 0, server.Output);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Request Access"));
            Request();
            // Opening the secret while a request is pending shows the pending notice instead of
            // starting a session.
            Open("Ops Approval");
            Assert.True(ProgramRun.WaitFor("label", "Access Request Pending") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(Last("OK"));
            // The short timeout keeps this negative check brief.
            Assert.False(Opened("Ops Approval", 500));

            using var http = new HttpClient();
            // The approver signs in over raw HTTP and the token is read from the JSON answer.
            var bob = (string)JObject.Parse(http.PostAsync(server.Url + "/signin", Json(new { userName = "bob", password = "Bob-Pass2", pin = "246810" })).Result.Content.ReadAsStringAsync().Result)["token"];
            http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", bob);
            var pending = JArray.Parse(http.GetStringAsync(server.Url + "/requests").Result);
            // Only the second request is still pending, since the first was canceled.
            var request = Assert.Single(pending);
            Assert.Equal("Patch night", (string)request["reason"]);
            Assert.True(http.PostAsync(server.Url + $"/requests/{request["id"]}/approve", Json(new { })).Result.IsSuccessStatusCode);
            Open("Ops Approval");
            Assert.True(Opened("Ops Approval"), HeadlessConsole.Windows());
        }

        [Fact]
        public void ClosedAccessRequestDialogStopsRefreshingItsDates()
        {
            Open("Ops Approval");
            Assert.True(ProgramRun.WaitFor("label", "Request Access") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(HeadlessConsole.Controls().Last(control => control.Kind == "popup").Index, "Four Hours");
            // The newest alert in the presenter is the dialog just opened; the test keeps hold of
            // it after it closes.
            var dialog = (Mac.AccessRequestDialogController)Mac.AppPresenter.ActiveAlerts.Last();
            HeadlessConsole.Click(Last("Cancel"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Request Access") < 0), HeadlessConsole.Windows());
            // The dates refresh every 11 seconds while the dialog is open; the closed one's start stays.
            dialog.Alert.SetValue(NSDate.FromTimeIntervalSinceReferenceDate(0), 4);
            Thread.Sleep(12000);
            Assert.Equal(0, ((NSDate)dialog.Alert.ValueAtIndex(4)).SecondsSinceReferenceDate);
        }

        [Fact]
        public void StepUpTokenFromThePlatformPageOpensTheSecret()
        {
            // No dialog is expected here; the program fetches the step-up token itself.
            Open("Ops StepUp");
            Assert.True(Opened("Ops StepUp"), HeadlessConsole.Windows() + server.Output);
            // The server's log shows the step-up page was fetched for secret 14 and the signed-in
            // user.
            Assert.Contains("GET /stepup?secretId=14&user=alice 200", server.Output);
        }

        public void Dispose()
        {
            // Teardown runs in the reverse order of setup: first the program, then the server,
            // then the listener.
            run.Dispose();
            server.Dispose();
            host.Dispose();
        }

        /// <summary>
        /// Switches to the Connections tab, selects the row, then sends it the "open" command.
        /// </summary>
        private static void Open(string name)
        {
            HeadlessConsole.Click(ProgramRun.WaitFor("tab", "Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", name));
            HeadlessConsole.Type(ProgramRun.WaitFor("row", name), "open");
        }

        private bool Opened(string name, int millisecondsTimeout = 10000) => HeadlessConsole.WaitFor(() => HeadlessConsole.Windows().Contains($"RDP Vault - {name} 127.0.0.1:{host.Port}: connected"), millisecondsTimeout);

        /// <summary>The field after the last label with that caption.</summary>
        private static int FieldAfter(string caption) => HeadlessConsole.Controls().SkipWhile(control => control.Index <= HeadlessConsole.Controls().Last(label => label.Title == caption).Index).First(control => control.Kind is "textfield" or "secure").Index;

        /// <summary>
        /// Serializes the body as a UTF-8 JSON request for the raw HTTP calls.
        /// </summary>
        private static StringContent Json(object body) => new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");

        /// <summary>The index of the last listed control with that title (the dialog's, over the main window's).</summary>
        private static int Last(string title) => HeadlessConsole.Controls().Last(control => control.Title == title).Index;
    }
}
