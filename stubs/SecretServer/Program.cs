// Stands in for a Secret Server: a small HTTP server on 127.0.0.1 that keeps users, folders, secret
// templates and secrets in memory (loaded from a JSON data file) and answers the calls the app makes,
// in plain JSON of its own design: sign-in with a bearer token, templates (with their launchers), folders, secrets (a page
// of a folder or search, shared with me, one, create), the access rules of secrets (Access.cs),
// and the video segments of the sessions of secrets it records (kept in memory; a line per segment on
// standard output).
// Start: dotnet run --project stubs/SecretServer -- --data <file.json> --port <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace SecretServer
{
    public static partial class Program
    {
        private static readonly TimeSpan SessionLength = TimeSpan.FromMinutes(20);
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        private static readonly Dictionary<string, (UserData User, DateTime Expires)> sessions = new Dictionary<string, (UserData, DateTime)>();
        private static readonly Dictionary<(int SecretId, string SessionId), List<SegmentData>> recordings = new Dictionary<(int, string), List<SegmentData>>();
        private static ServerData data;

        public static int Main(string[] arguments)
        {
            string dataFile = null;
            var port = 0;
            for (var index = 0; index + 1 < arguments.Length; index += 2)
            {
                if (arguments[index] == "--data")
                {
                    dataFile = arguments[index + 1];
                }
                else if (arguments[index] == "--port")
                {
                    port = int.Parse(arguments[index + 1]);
                }
            }
            if (dataFile == null || port <= 0)
            {
                Console.Error.WriteLine("usage: SecretServer --data <file.json> --port <port>");
                return 2;
            }
            data = JsonSerializer.Deserialize<ServerData>(File.ReadAllText(dataFile), JsonOptions);
            var listener = new HttpListener();
            var url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("listening on " + url.TrimEnd('/'));
            new System.Threading.Thread(ReadConsole) { IsBackground = true }.Start();
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    lock (data)
                    {
                        Answer(context);
                    }
                }
                catch (Exception exception) when (exception is HttpListenerException || exception is IOException || exception is ObjectDisposedException)
                {
                    Console.WriteLine("answer not sent: " + exception.Message);
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var status = 200;
            object answer;
            try
            {
                answer = Route(request.HttpMethod, request.Url.AbsolutePath.TrimEnd('/'), request);
            }
            catch (CallException exception)
            {
                status = exception.Status;
                answer = new { message = exception.Message, code = exception.Code };
            }
            catch (Exception exception) when (exception is JsonException || exception is FormatException || exception is OverflowException)
            {
                status = 400;
                answer = new { message = "The request is not valid: " + exception.Message };
            }
            Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery} {status}");
            var body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, JsonOptions));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static object Route(string method, string path, HttpListenerRequest request)
        {
            // Sign-in here takes a JSON body with a user name, domain, password and PIN, and
            // answers token and expiresIn. The real server's token call differs: it takes a
            // form-encoded password grant at /oauth2/token and answers access_token and
            // expires_in.
            if (method == "POST" && path == "/signin")
            {
                return SignIn(ReadBody<SignInData>(request));
            }
            if (method == "GET" && path == "/stepup")
            {
                return StepUp(request.QueryString);
            }
            var user = Authorize(request);
            var query = request.QueryString;
            if (method == "GET" && path == "/templates")
            {
                return data.Templates.Select(template => new
                {
                    template.Id, template.Name, template.Type, FieldNames = template.Fields.Select(field => field.Name),
                    Launchers = template.Launchers.Select(launcher => new { launcher.Id, launcher.Name, launcher.Kind, launcher.ProcessName, launcher.FileToRun, launcher.Arguments, launcher.UseSshProxy, launcher.Prompt, SshProxy = launcher.UseSshProxy ? data.SshProxy : null })
                });
            }
            if (method == "GET" && path == "/folders")
            {
                return data.Folders.Where(folder => MaySee(user, folder)).Select(folder => new { folder.Id, folder.Name, folder.ParentFolderId });
            }
            if (method == "GET" && path == "/secrets")
            {
                var folderId = string.IsNullOrEmpty(query["folderId"]) ? (int?)null : int.Parse(query["folderId"]);
                var search = query["search"];
                var found = VisibleSecrets(user)
                    .Where(secret => folderId == null || secret.FolderId == folderId)
                    .Where(secret => string.IsNullOrEmpty(search) || secret.Name.Contains(search, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(secret => secret.Name, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(secret => secret.Id)
                    .ToList();
                var skip = int.TryParse(query["skip"], out var skipValue) ? Math.Max(0, skipValue) : 0;
                var take = int.TryParse(query["take"], out var takeValue) && takeValue > 0 ? takeValue : 50;
                return new { Items = found.Skip(skip).Take(take).Select(secret => Describe(secret, false, user)), Total = found.Count };
            }
            if (method == "GET" && path == "/secrets/shared")
            {
                return VisibleSecrets(user)
                    .Where(secret => !Same(secret.Owner, user.UserName))
                    .OrderBy(secret => secret.Name, StringComparer.OrdinalIgnoreCase)
                    .Select(secret => Describe(secret, false, user));
            }
            if (method == "POST" && path == "/secrets")
            {
                return Create(user, ReadBody<SecretData>(request));
            }
            if (RouteAccess(method, path, request, user) is { } accessAnswer)
            {
                return accessAnswer;
            }
            var recording = System.Text.RegularExpressions.Regex.Match(path, @"^/secrets/(\d+)/recordings(?:/([^/]+)/segments)?$");
            if (recording.Success)
            {
                return Recording(user, method, int.Parse(recording.Groups[1].Value), recording.Groups[2].Success ? recording.Groups[2].Value : null, request);
            }
            if (path.StartsWith("/secrets/") && int.TryParse(path.Substring("/secrets/".Length), out var secretId))
            {
                var secret = VisibleSecrets(user).FirstOrDefault(candidate => candidate.Id == secretId)
                    ?? throw new CallException(404, $"Secret {secretId} not found.");
                if (method == "GET")
                {
                    CheckAccess(user, secret, request.Headers["X-Platform-Token"]);
                    secret.LastAccessed = DateTime.UtcNow;
                    return Describe(secret, true);
                }
            }
            throw new CallException(404, $"No call {method} {path}.");
        }

        /// <summary>
        /// POST /secrets/{id}/recordings/{session}/segments keeps a segment of a session of a recorded secret (none
        /// after its last); GET /secrets/{id}/recordings answers the sessions kept, each with its segments.
        /// </summary>
        private static object Recording(UserData user, string method, int secretId, string sessionId, HttpListenerRequest request)
        {
            var secret = VisibleSecrets(user).FirstOrDefault(candidate => candidate.Id == secretId)
                ?? throw new CallException(404, $"Secret {secretId} not found.");
            if (method == "GET" && sessionId == null)
            {
                return recordings.Where(entry => entry.Key.SecretId == secretId).Select(entry => new { entry.Key.SessionId, Segments = entry.Value });
            }
            if (method != "POST" || sessionId == null)
            {
                throw new CallException(404, $"No call {method} {request.Url.AbsolutePath}.");
            }
            if (!secret.Recorded)
            {
                throw new CallException(400, $"Secret {secretId} is not recorded.");
            }
            var segment = ReadBody<SegmentData>(request) ?? throw new CallException(400, "A segment needs its content.");
            if (!recordings.TryGetValue((secretId, sessionId), out var segments))
            {
                recordings[(secretId, sessionId)] = segments = new List<SegmentData>();
            }
            if (segments.Any(kept => kept.IsLast))
            {
                throw new CallException(409, $"The recording of session {sessionId} has ended.");
            }
            segments.Add(segment);
            Console.WriteLine($"segment of secret {secretId} session {sessionId}: #{segment.Order} at {segment.ElapsedMs} ms, {segment.Content?.Length ?? 0} bytes{(segment.IsLast ? ", last" : "")}");
            return new { segment.Order, Count = segments.Count };
        }

        private static object SignIn(SignInData signIn)
        {
            if (signIn == null)
            {
                throw new CallException(400, "A sign-in needs a user name and password.");
            }
            var user = data.Users.FirstOrDefault(candidate => Same(candidate.UserName, signIn.UserName)
                && Same(candidate.Domain ?? "", signIn.Domain ?? "")
                && candidate.Password == signIn.Password);
            if (user == null)
            {
                throw new CallException(401, "Login failed: the user name, domain or password is wrong.");
            }
            if (!string.IsNullOrEmpty(user.Pin) && user.Pin != signIn.Pin)
            {
                throw new CallException(401, string.IsNullOrEmpty(signIn.Pin) ? "Login failed: a PIN code is required." : "Login failed: the PIN code is wrong.");
            }
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            sessions[token] = (user, DateTime.UtcNow + SessionLength);
            return new { token, expiresIn = (int)SessionLength.TotalSeconds };
        }

        private static UserData Authorize(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"] ?? "";
            var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring("Bearer ".Length).Trim() : "";
            if (!sessions.TryGetValue(token, out var session) || session.Expires < DateTime.UtcNow)
            {
                sessions.Remove(token);
                throw new CallException(401, "Your session has expired or is not valid: sign in again.");
            }
            callToken = token;
            return session.User;
        }

        private static object Create(UserData user, SecretData body)
        {
            if (body == null || string.IsNullOrWhiteSpace(body.Name))
            {
                throw new CallException(400, "A secret needs a name.");
            }
            var template = data.Templates.FirstOrDefault(candidate => candidate.Id == body.TemplateId)
                ?? throw new CallException(400, $"Template {body.TemplateId} not found.");
            CheckFolder(user, body.FolderId);
            var secret = new SecretData
            {
                Id = data.Secrets.Select(candidate => candidate.Id).DefaultIfEmpty(0).Max() + 1,
                Name = body.Name,
                TemplateId = template.Id,
                FolderId = body.FolderId,
                Owner = user.UserName,
                Fields = template.Fields.Select(field => new FieldData { Name = field.Name, Value = FieldValue(body, field.Name) ?? "" }).ToList(),
            };
            data.Secrets.Add(secret);
            return Describe(secret, true);
        }

        private static void CheckFolder(UserData user, int? folderId)
        {
            if (folderId != null && !data.Folders.Any(folder => folder.Id == folderId && MaySee(user, folder)))
            {
                throw new CallException(400, $"Folder {folderId} not found.");
            }
        }

        private static string FieldValue(SecretData body, string name)
        {
            return body.Fields?.FirstOrDefault(field => Same(field.Name, name))?.Value;
        }

        private static IEnumerable<SecretData> VisibleSecrets(UserData user)
        {
            return data.Secrets.Where(secret => Same(secret.Owner, user.UserName) || (secret.SharedWith ?? new List<string>()).Any(name => Same(name, user.UserName)));
        }

        private static bool MaySee(UserData user, FolderData folder)
        {
            return folder.Users == null || folder.Users.Count == 0 || folder.Users.Any(name => Same(name, user.UserName));
        }

        /// <summary>A secret as answered: its template's name and each field's kind; password values only when withPasswords.</summary>
        private static object Describe(SecretData secret, bool withPasswords, UserData user = null)
        {
            var template = data.Templates.FirstOrDefault(candidate => candidate.Id == secret.TemplateId);
            var fields = secret.Fields.Select(field =>
            {
                var isPassword = template?.Fields.Any(templateField => templateField.IsPassword && Same(templateField.Name, field.Name)) == true;
                return new { field.Name, Value = isPassword && !withPasswords ? null : field.Value, IsPassword = isPassword };
            });
            return new { secret.Id, secret.Name, secret.TemplateId, TemplateName = template?.Name, secret.FolderId, secret.LastAccessed, secret.Recorded, Fields = fields, Access = user == null ? null : AccessState(user, secret) };
        }

        private static T ReadBody<T>(HttpListenerRequest request)
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            return JsonSerializer.Deserialize<T>(reader.ReadToEnd(), JsonOptions);
        }

        private static bool Same(string first, string second)
        {
            return string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
        }

        private sealed class CallException : Exception
        {
            public CallException(int status, string message, string code = null) : base(message)
            {
                Status = status;
                Code = code;
            }

            public int Status { get; }

            /// <summary>Why a secret may not be read (CommentRequired, CheckOutRequired ...); see Access.cs.</summary>
            public string Code { get; }
        }
    }
}
