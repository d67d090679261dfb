/*
 * Checks that RDP sessions of recorded secrets upload video segments to the test Secret Server,
 * and that sessions of other secrets upload none. RunSession points the secret's machine at a
 * listener, saves the server with stored credentials, opens the secret by launch link, lets it
 * run, closes its tab and waits for the last upload. It then signs in over HTTP and returns the
 * secret's recordings. The recorded test decodes each segment's base64 protobuf stream operations
 * and checks the container written by the encoder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using AppKit;
using Dratanor.ConnectionManager.Mac;
using Dratanor.ConnectionManager.SecretServer.Models;
using Dratanor.ConnectionManager.SecretServer.Services;
using MvvmCross;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// Sessions of secrets the Secret Server records upload their video segments to it.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SecretServerRecordingTests
    {
        [Fact]
        public void RecordedSecretUploadsItsSegmentsEndingWithTheLast()
        {
            var recordings = RunSession(15, "127.0.0.1:33892", "Recorded01");
            var segments = (JArray)Assert.Single(recordings)["segments"];
            Assert.True(segments.Count >= 2, segments.ToString());
            // Segment orders must run 0, 1, … in sequence; with three segments, 0, 1, 2.
            Assert.Equal(Enumerable.Range(0, segments.Count), segments.Select(segment => (int)segment["order"]));
            // Projects each isLast segment to whether it is the final one. Exactly one, the final,
            // yields [true].
            Assert.Equal(new[] { true }, segments.Where(segment => (bool)segment["isLast"]).Select(segment => segment == segments.Last()));
            // Concatenates the operations of all segments in order, giving one stream to inspect.
            var operations = segments.SelectMany(segment => ProtoBuf.Serializer.Deserialize<List<RecordedStreamOperation>>(new MemoryStream(System.Convert.FromBase64String((string)segment["content"])))).ToList();
            // The encoder's container: its header, a frame per screenshot, then the frame count written at the header's end.
            Assert.StartsWith("DRATREC1", Encoding.ASCII.GetString(operations[0].Data));
            var seek = operations.FindLastIndex(operation => operation.Type == StreamOpType.Seek);
            // "DRATREC1" is 8 ASCII bytes, so the last seek returns to offset 8, just after it.
            Assert.Equal(8, operations[seek].Offset);
            // The write after that seek holds the frame count as a 32-bit integer.
            var frames = System.BitConverter.ToInt32(operations[seek + 1].Data);
            // Each segment before the last carries one frame.
            Assert.Equal(segments.Count - 1, frames);
        }

        [Fact]
        public void SecretNotRecordedLeavesNoSegments()
        {
            // Secret 1 is not recorded, so the server keeps no recordings for it.
            Assert.Empty(RunSession(1, "127.0.0.1:33890", "Web01"));
        }

        /// <summary>Opens the secret's session against a listener, lets it run, closes it; answers what the server keeps of its recordings.</summary>
        private static JArray RunSession(int secretId, string machine, string name)
        {
            using var host = new TestHost();
            var port = host.Port;
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace(machine, "127.0.0.1:" + port));
            // A braced using ends the program before the HTTP query, so the uploads are finished
            // when the recordings are read.
            using (var run = new ProgramRun())
            {
                // Saves the server with stored credentials through the manager instead of signing
                // in through the UI.
                Mvx.IoCProvider.Resolve<ISecretServerManager>().Save(new SecretServerSettings { Name = "Vault", Url = server.Url, UserName = "alice", Password = new SecureStrings.SecStr("Secret-Pass1"), StoreCredentials = true });
                HeadlessConsole.Execute($"url dratanor://launch?url={server.Url}&secretid={secretId}");
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Windows().Contains($"RDP Vault - {name} 127.0.0.1:{port}: connected")), HeadlessConsole.Windows());
                // Lets the session run 3.5 s so that more than one segment is produced.
                Thread.Sleep(3500);
                HeadlessConsole.Type(ProgramRun.WaitFor("tab", "Vault - " + name), "close");
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("tab", "Vault - " + name) < 0), HeadlessConsole.Windows());
                // Waits up to 3000 ms for the server to log the last segment. The result is not
                // asserted; the checks on the returned segments catch a missing one.
                HeadlessConsole.WaitFor(() => server.Output.Contains(", last"), 3000);
            }
            using var http = new HttpClient();
            var signIn = http.PostAsync(server.Url + "/signin", new StringContent("{\"userName\":\"alice\",\"password\":\"Secret-Pass1\"}", Encoding.UTF8, "application/json")).Result;
            // The bearer token from the sign-in reply authorizes the recordings request.
            var token = (string)JObject.Parse(signIn.Content.ReadAsStringAsync().Result)["token"];
            using var request = new HttpRequestMessage(HttpMethod.Get, $"{server.Url}/secrets/{secretId}/recordings");
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            return JArray.Parse(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }
    }
}
