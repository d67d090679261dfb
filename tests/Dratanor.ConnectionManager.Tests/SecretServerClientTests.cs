/*
 * Runs SecretServerClient against TestSecretServer in one ordered scenario without starting the
 * program: refused and accepted sign-ins, folders, templates, search, paging, shared secrets,
 * creating and reading back a secret, and sessions that end. The token from alice's sign-in is
 * used for every call until the server is stopped and restarted. After that the token is refused
 * as expired, and a new sign-in is needed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.SecretServer.Models;
using Dratanor.ConnectionManager.SecretServer.Services;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The core's Secret Server client against the stand-in: that the two speak the same calls.
    /// </summary>
    public class SecretServerClientTests
    {
        [Fact]
        public async Task ClientSignsInListsSearchesCreatesAndSeesItsSessionEnd()
        {
            using var server = TestSecretServer.Start(TestSecretServer.SampleData);
            var client = new SecretServerClient();
            var url = server.Url;

            var refused = await Assert.ThrowsAsync<SecretServerException>(() => client.SignIn(url, "alice", "wrong", null, null));
            // A refused sign-in is reported with IsSessionExpired false, which keeps it apart from
            // an ended session.
            Assert.False(refused.IsSessionExpired);
            Assert.Contains("Login failed", refused.Message);
            // bob's sign-in depends on its fifth argument: one value is refused and another yields
            // a non-empty token.
            await Assert.ThrowsAsync<SecretServerException>(() => client.SignIn(url, "bob", "Bob-Pass2", null, "000000"));
            Assert.False(string.IsNullOrEmpty(await client.SignIn(url, "bob", "Bob-Pass2", null, "246810")));
            var token = await client.SignIn(url, "alice", "Secret-Pass1", null, null);

            var folders = await client.GetFolders(url, token);
            Assert.Equal(new[] { "Servers", "Linux" }, folders.Select(folder => folder.Name));
            // The folders come back in the order Servers then Linux, and Linux's ParentFolderId is
            // 1.
            Assert.Equal(1, folders.Single(folder => folder.Name == "Linux").ParentFolderId);
            Assert.Equal("SSH", (await client.GetTemplates(url, token)).Single(template => template.Id == 6010).Type);

            // Arguments after the token are folder 1, the search text and page 0 of size 10. The
            // upper-case "WEB" must still find Web01.
            var found = await client.GetSecrets(url, token, 1, "WEB", 0, 10);
            Assert.Equal(1, found.Total);
            var web = Assert.Single(found.Items);
            Assert.Equal("Web01", web.Name);
            Assert.Equal("Windows Account", web.TemplateName);
            // A search result leaves the password field's value null; only GetSecret returns it.
            Assert.Null(web.Fields.Single(field => field.IsPassword).Value);
            Assert.Equal("Web01-Pass", (await client.GetSecret(url, token, web.Id)).Fields.Single(field => field.Name == "Password").Value);
            // With no folder and no text, page 1 of size 2 is the second page, because the search
            // above used 0 for the first page.
            var page = await client.GetSecrets(url, token, null, null, 1, 2);
            // The expected total is counted from the SampleData JSON: secrets alice owns or that
            // are shared with her.
            Assert.Equal(Newtonsoft.Json.Linq.JObject.Parse(TestSecretServer.SampleData)["secrets"].Count(secret => (string)secret["owner"] == "alice" || secret["sharedWith"]?.Values<string>().Contains("alice") == true), page.Total);
            Assert.Equal(new[] { "Db01", "Jump" }, page.Items.Select(secret => secret.Name));
            Assert.Equal("Db01", Assert.Single(await client.GetSharedSecrets(url, token)).Name);

            var created = await client.CreateSecret(url, token, new SecretServerSecret
            {
                Name = "Gateway",
                TemplateId = 6010,
                FolderId = 2,
                Fields = new List<SecretServerField> { new SecretServerField { Name = "Machine", Value = "10.0.0.9" }, new SecretServerField { Name = "Password", Value = "Gate-Pass" } },
            });
            Assert.True(created.Id > 4);
            // The new secret must be found in folder 2 by a lower-case search.
            var inLinux = await client.GetSecrets(url, token, 2, "gateway", 0, 10);
            Assert.Equal("Gateway", Assert.Single(inLinux.Items).Name);
            var stored = await client.GetSecret(url, token, created.Id);
            Assert.Equal("10.0.0.9", stored.Fields.Single(field => field.Name == "Machine").Value);
            Assert.Equal("Gate-Pass", stored.Fields.Single(field => field.Name == "Password").Value);
            // Reading the secret sets LastAccessed.
            Assert.NotNull(stored.LastAccessed);

            var expired = await Assert.ThrowsAsync<SecretServerException>(() => client.GetFolders(url, "unknown-token"));
            // An unknown token is reported as an expired session, not as a refusal.
            Assert.True(expired.IsSessionExpired);
            Assert.Contains("expired", expired.Message);
            server.Stop();
            // While the server is stopped, the failed call is also reported as an expired session.
            Assert.True((await Assert.ThrowsAsync<SecretServerException>(() => client.GetFolders(url, token))).IsSessionExpired);
            server.Restart();
            // After a restart the old token is refused in the same way, so sessions do not outlive
            // the server.
            Assert.True((await Assert.ThrowsAsync<SecretServerException>(() => client.GetFolders(url, token))).IsSessionExpired);
            token = await client.SignIn(url, "alice", "Secret-Pass1", null, null);
            Assert.Equal(2, (await client.GetFolders(url, token)).Count);
        }
    }
}
