/*
 * Sends each Secret Server call as one HTTP request and maps the answer onto the models. The
 * public methods only build a path, query or body and pass it to Send (list calls through
 * SendList). Send joins the path to the address, adds the bearer token and any platform token, and
 * serializes the body with the shared settings. Every failure leaves Send as a
 * SecretServerException whose IsSessionExpired says whether signing in again may help.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.SecretServer.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Dratanor.ConnectionManager.SecretServer.Services
{
    /// <summary>
    /// Talks to a Secret Server over HTTP in plain JSON (camel-case names): POST /signin answers a token
    /// that every other call sends as "Authorization: Bearer"; GET /templates, /folders, /secrets
    /// (folderId, search, skip, take: {items, total}), /secrets/shared, /secrets/{id}; POST /secrets,
    /// PUT /secrets/{id}; POST /secrets/{id}/recordings/{session}/segments; GET /secrets/{id}/access and POST
    /// /secrets/{id}/{call} (access workflow). Failures answer {message} (and a refused read its code).
    /// </summary>
    public class SecretServerClient : ISecretServerClient
    {
        /// <summary>
        /// Used both for request bodies and for reading answers, so a property such as TemplateId
        /// travels as "templateId" and dates are converted to UTC in both directions.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            // The application's default settings name types; the wire form has none.
            TypeNameHandling = TypeNameHandling.None,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
        };

        /// <summary>
        /// One client per instance, reused for every call; a call that runs past 30 seconds ends in
        /// a TaskCanceledException, which Send reports as a lost session.
        /// </summary>
        private readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public async Task<string> SignIn(string url, string userName, string password, string domain, string pinCode)
        {
            var body = new { userName, password, domain, pin = pinCode };
            // No token is sent, and isSignIn keeps a 401 answer from being marked as an expired
            // session, so a refused password is a plain failure; an answer without a token field
            // gives null.
            var answer = await Send<JObject>(HttpMethod.Post, url, "/signin", null, body, true);
            return (string)answer["token"];
        }

        public Task<IReadOnlyList<SecretServerTemplate>> GetTemplates(string url, string token)
        {
            return SendList<SecretServerTemplate>(url, "/templates", token);
        }

        public Task<IReadOnlyList<SecretServerFolder>> GetFolders(string url, string token)
        {
            return SendList<SecretServerFolder>(url, "/folders", token);
        }

        public Task<SecretServerPage<SecretServerSecret>> GetSecrets(string url, string token, int? folderId, string search, int skip, int take)
        {
            // skip and take are always sent, folder and search only when given (an empty search
            // counts as none), and the search is escaped, so "web srv" goes as search=web%20srv.
            var query = $"/secrets?skip={skip}&take={take}";
            if (folderId != null)
            {
                query += "&folderId=" + folderId.Value;
            }
            if (!string.IsNullOrEmpty(search))
            {
                query += "&search=" + Uri.EscapeDataString(search);
            }
            return Send<SecretServerPage<SecretServerSecret>>(HttpMethod.Get, url, query, token, null, false);
        }

        public Task<IReadOnlyList<SecretServerSecret>> GetSharedSecrets(string url, string token)
        {
            return SendList<SecretServerSecret>(url, "/secrets/shared", token);
        }

        public Task<SecretServerSecret> GetSecret(string url, string token, int secretId, string platformToken = null)
        {
            return Send<SecretServerSecret>(HttpMethod.Get, url, "/secrets/" + secretId, token, null, false, platformToken);
        }

        public Task<SecretServerSecret> SecretAccess(string url, string token, int secretId, string call, object body = null)
        {
            // With call null this is GET /secrets/5/access with no body; with call "checkout" and
            // no body it posts {} to /secrets/5/checkout, so every POST carries JSON.
            return Send<SecretServerSecret>(call == null ? HttpMethod.Get : HttpMethod.Post, url, $"/secrets/{secretId}/{call ?? "access"}", token, call == null ? null : body ?? new { }, false);
        }

        public Task<SecretServerSecret> CreateSecret(string url, string token, SecretServerSecret secret)
        {
            return Send<SecretServerSecret>(HttpMethod.Post, url, "/secrets", token, secret, false);
        }

        public Task UploadVideoSegment(string url, string token, int secretId, string sessionId, int order, long elapsedMs, bool isLast, VideoSegment segment)
        {
            // The members go as order, elapsedMs, isLast, imageDifferential and content, the bytes
            // as a Base64 string; LatestScreenshotJpeg is not sent, and the answer is parsed but
            // not used.
            var body = new { order, elapsedMs, isLast, segment.ImageDifferential, segment.Content };
            return Send<JObject>(HttpMethod.Post, url, $"/secrets/{secretId}/recordings/{Uri.EscapeDataString(sessionId)}/segments", token, body, false);
        }

        private async Task<IReadOnlyList<T>> SendList<T>(string url, string path, string token)
        {
            // The await turns List<T> into IReadOnlyList<T>, which the task cannot be converted to
            // directly because Task<T> is not covariant.
            return await Send<List<T>>(HttpMethod.Get, url, path, token, null, false);
        }

        /// <summary>
        /// Makes one call and reads its answer; a refusal, an expired session or an unreachable server throws SecretServerException.
        /// </summary>
        private async Task<T> Send<T>(HttpMethod method, string url, string path, string token, object body, bool isSignIn, string platformToken = null)
        {
            using var request = new HttpRequestMessage(method, (url ?? "").TrimEnd('/') + path);
            if (platformToken != null)
            {
                request.Headers.Add("X-Platform-Token", platformToken);
            }
            if (token != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body, JsonSettings), Encoding.UTF8, "application/json");
            }
            HttpResponseMessage response;
            string text;
            try
            {
                response = await httpClient.SendAsync(request);
                // The body is read inside the same try, so a connection lost while reading is also
                // reported as a lost session.
                text = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException exception)
            {
                throw new SecretServerException(exception.Message, true, exception);
            }
            catch (TaskCanceledException exception)
            {
                throw new SecretServerException("The Secret Server did not answer in time.", true, exception);
            }
            catch (InvalidOperationException exception)
            {
                throw new SecretServerException("The Secret Server's address is not valid: " + url, false, exception);
            }
            // Every catch above throws, so response is set here; it is disposed once the answer
            // has been handled.
            using (response)
            {
                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<T>(text, JsonSettings);
                    }
                    catch (JsonException exception)
                    {
                        throw new SecretServerException("The Secret Server's answer could not be read: " + exception.Message, false, exception);
                    }
                }
                // The answer's message field is preferred, else the status, e.g. "The Secret
                // Server answered 404 Not Found."; only a 401 on a call other than sign-in is
                // marked as expired, and the code field, such as "CheckOutRequired", is kept in
                // the exception's Code.
                var message = ReadMessage(text, "message") ?? $"The Secret Server answered {(int)response.StatusCode} {response.ReasonPhrase}.";
                throw new SecretServerException(message, response.StatusCode == HttpStatusCode.Unauthorized && !isSignIn, null, ReadMessage(text, "code"));
            }
        }

        private static string ReadMessage(string text, string name)
        {
            try
            {
                // Text that is not a JSON object, an empty answer included, throws a
                // JsonReaderException (a JsonException) and gives null; a missing field also gives
                // null.
                return (string)JObject.Parse(text)[name];
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
