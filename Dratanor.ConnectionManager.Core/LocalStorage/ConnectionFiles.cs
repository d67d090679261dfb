/*
 * Turns the text of exported connection files into the local repository's document types. The JSON
 * export goes straight through Json.NET, an RDP file becomes one connection, and RDCMan and
 * Devolutions XML are walked into folders holding RDP or SSH connections. CSV is read in two
 * calls: the text is first split into numbered records, then the records are mapped through a
 * column table. All readers but the RDP one add entry-level problems to the caller's failures list
 * and keep going, while a text of the wrong kind throws. Folder builds folder paths on demand,
 * Connection sets the shared credential fields and HostAndPort splits an optional port off an
 * address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.SecureStrings;
using Newtonsoft.Json;

namespace Dratanor.ConnectionManager.LocalStorage
{
    /// <summary>
    /// Reads the connection files other programs write, and the application's own export, as
    /// documents of folders and connections for the local repository. An entry that cannot be read
    /// is reported in the failures, the others are still read; a file of the wrong kind throws.
    /// </summary>
    public static class ConnectionFiles
    {
        /// <summary>
        /// The application's export and backup form (the storage form of the local repository). A
        /// folder or connection that cannot be read is left out and reported with its reason.
        /// </summary>
        public static LocalRepositoryData ReadJson(string text, JsonSerializerSettings settings, List<string> failures)
        {
            // The handler is set on the caller's settings object, so it stays there after the
            // call. Only an error whose current object is the folder list or the connection list
            // is marked handled, so Json.NET skips that one element and goes on, and the failure
            // is reported with its JSON path and message; an error anywhere else still throws.
            settings.Error = (sender, args) =>
            {
                if (args.CurrentObject is List<LocalFolder> || args.CurrentObject is List<LocalSecret>)
                {
                    failures.Add($"{args.ErrorContext.Path}: {args.ErrorContext.Error.Message}");
                    args.ErrorContext.Handled = true;
                }
            };
            // A text that is just the JSON literal null deserializes to null, and that is turned
            // into an error rather than an empty document.
            return JsonConvert.DeserializeObject<LocalRepositoryData>(text, settings) ?? throw new InvalidDataException("The file holds no connections");
        }

        /// <summary>
        /// A Remote Desktop file: "key:type:value" lines (full address, username, display,
        /// redirections, audio).
        /// </summary>
        public static LocalSecret ReadRdp(string path)
        {
            // Splitting into at most three parts keeps colons inside the value, so "full
            // address:s:host:3390" gives the value "host:3390"; lines with fewer than two colons
            // are dropped. Keys are trimmed and lowered, and when a key repeats, the last line
            // wins.
            var values = File.ReadAllLines(path)
                .Select(line => line.Split(':', 3))
                .Where(parts => parts.Length == 3)
                .GroupBy(parts => parts[0].Trim().ToLowerInvariant())
                .ToDictionary(group => group.Key, group => group.Last()[2].Trim());
            // Without an address there is nothing to connect to, so this throws instead of adding
            // to a failures list.
            if (!values.TryGetValue("full address", out var address) || string.IsNullOrWhiteSpace(address))
            {
                throw new InvalidDataException($"{Path.GetFileName(path)} has no full address");
            }
            // A missing or non-numeric value gives the fallback: for "audiomode:i:x",
            // Number("audiomode", 0) is 0.
            int Number(string key, int fallback) => values.TryGetValue(key, out var text) && int.TryParse(text, out var number) ? number : fallback;
            var (host, port) = HostAndPort(address, "3389");
            var userName = values.GetValueOrDefault("username");
            // Screen mode 2 maps to full screen and any other value to fit-to-window. A width or
            // height key that is present but not a number gives 0 rather than null. A session bpp
            // value that ColorDepth does not define falls back to BestForConnection. The audio
            // mode is clamped into 0..2 before the cast, so 5 becomes 2. Drive redirection is on
            // for any non-empty drivestoredirect value.
            var rdp = new RdpSecret
            {
                ComputerName = host,
                Port = port,
                DesktopSize = Number("screen mode id", 2) == 2 ? DesktopSize.FullScreen : DesktopSize.FitToWindow,
                DesktopWidth = values.ContainsKey("desktopwidth") ? Number("desktopwidth", 0) : null,
                DesktopHeight = values.ContainsKey("desktopheight") ? Number("desktopheight", 0) : null,
                ColorDepth = Enum.IsDefined(typeof(ColorDepth), Number("session bpp", 0)) ? (ColorDepth)Number("session bpp", 0) : ColorDepth.BestForConnection,
                IsLocalClipboardEnabled = Number("redirectclipboard", 1) == 1,
                IsPrinterRedirectionEnabled = Number("redirectprinters", 0) == 1,
                IsSmartCardRedirectionEnabled = Number("redirectsmartcards", 0) == 1,
                IsLocalDrivesEnabled = !string.IsNullOrEmpty(values.GetValueOrDefault("drivestoredirect")),
                Audio = (AudioResources)Math.Clamp(Number("audiomode", 0), 0, 2),
                IsRecordAudio = Number("audiocapturemode", 0) == 1,
                RunAsAdmin = Number("administrative session", 0) == 1,
                GatewayHostName = values.GetValueOrDefault("gatewayhostname")
            };
            // The connection is named after the file without its extension: "Office PC.rdp" gives
            // "Office PC"; with no username it gets no credentials.
            return Connection(Path.GetFileNameWithoutExtension(path), SecretType.RDP, rdp, userName);
        }

        /// <summary>
        /// An RDCMan file: groups become folders, servers RDP connections with their display names
        /// and the user names of their logon credentials (passwords are not held plainly there).
        /// </summary>
        public static LocalRepositoryData ReadRdcMan(string text, List<string> failures)
        {
            // XDocument.Parse throws on malformed XML before the root name is checked.
            var root = XDocument.Parse(text).Root;
            if (root?.Name.LocalName != "RDCMan")
            {
                throw new InvalidDataException("This is not an RDCMan file");
            }
            var document = new LocalRepositoryData();
            // Groups are read from the file element when there is one, otherwise from directly
            // under the root.
            var file = root.Element("file") ?? root;
            ReadRdcManGroup(file, document.Folders, document.Secrets, failures);
            return document;
        }

        /// <summary>
        /// Recursive: each group element becomes a folder whose own lists are filled with its
        /// subgroups and servers before it is added, so the folder tree mirrors the XML nesting.
        /// Elements other than group and server are passed over.
        /// </summary>
        private static void ReadRdcManGroup(XElement group, List<LocalFolder> folders, List<LocalSecret> secrets, List<string> failures)
        {
            foreach (var child in group.Elements())
            {
                var properties = child.Element("properties");
                if (child.Name.LocalName == "group")
                {
                    // A group without a name is called "Group".
                    var folder = new LocalFolder { Name = properties?.Element("name")?.Value ?? "Group" };
                    ReadRdcManGroup(child, folder.Folders, folder.Secrets, failures);
                    folders.Add(folder);
                }
                else if (child.Name.LocalName == "server")
                {
                    var name = properties?.Element("name")?.Value;
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        // The message names the enclosing group; interpolating a missing name
                        // leaves the quotes empty.
                        failures.Add($"A server of \"{group.Element("properties")?.Element("name")?.Value}\" has no name");
                        continue;
                    }
                    var credentials = child.Element("logonCredentials");
                    // The server name is its address, so "srv01:3390" gives host srv01 and port
                    // 3390.
                    var (host, port) = HostAndPort(name, "3389");
                    var secret = Connection(properties.Element("displayName")?.Value ?? name, SecretType.RDP, new RdpSecret { ComputerName = host, Port = port }, credentials?.Element("userName")?.Value);
                    // Without a logonCredentials element the server takes its credentials from the
                    // folders above it; with one, Connection has already chosen Local or None by
                    // whether a user name is given.
                    secret.CredentialsType = credentials == null ? CredentialsType.Inherit : secret.CredentialsType;
                    ((RdpSecret)secret.Secret).Domain = credentials?.Element("domain")?.Value;
                    secrets.Add(secret);
                }
            }
        }

        /// <summary>
        /// A Devolutions export: its groups as folders (by their paths), its RDP and SSH sessions.
        /// </summary>
        public static LocalRepositoryData ReadDevolutions(string text, List<string> failures)
        {
            // Connection elements are taken from any depth of the document; when there are none,
            // the text is not taken for a Devolutions export.
            var connections = XDocument.Parse(text).Descendants("Connection").ToList();
            if (connections.Count == 0)
            {
                throw new InvalidDataException("This file holds no Devolutions connections");
            }
            var document = new LocalRepositoryData();
            foreach (var connection in connections)
            {
                var name = connection.Element("Name")?.Value;
                var type = connection.Element("ConnectionType")?.Value;
                // The group path is separated by backslashes: "Servers\Web" gives ["Servers",
                // "Web"], with empty segments dropped.
                var path = (connection.Element("Group")?.Value ?? string.Empty).Split('\\', StringSplitOptions.RemoveEmptyEntries);
                if (type == "Group")
                {
                    // A group entry only makes sure its folder exists; when it has no Group path,
                    // its own name is used as a top-level folder.
                    Folder(document, path.Length > 0 ? path : new[] { name });
                    continue;
                }
                LocalSecret secret;
                if (type == "RDPConfigured")
                {
                    // The Url may carry the port as "host:port".
                    var (host, port) = HostAndPort(connection.Element("Url")?.Value ?? string.Empty, "3389");
                    secret = Connection(name, SecretType.RDP, new RdpSecret { ComputerName = host, Port = port }, connection.Element("RDP")?.Element("UserName")?.Value);
                }
                else if (type == "SSHShell")
                {
                    var terminal = connection.Element("Terminal");
                    // Port 22 is used when the terminal has no HostPort.
                    secret = Connection(name, SecretType.SSH, new SshSecret { ComputerName = terminal?.Element("Host")?.Value, Port = terminal?.Element("HostPort")?.Value ?? "22" }, terminal?.Element("Username")?.Value);
                }
                else
                {
                    failures.Add($"\"{name}\": {type} sessions are not imported");
                    continue;
                }
                // Checked after the model is built, so that the host of either model type can be
                // read through one expression.
                if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace((secret.Secret as RdpSecret)?.ComputerName ?? (secret.Secret as SshSecret)?.ComputerName))
                {
                    failures.Add($"\"{name}\": no name or host");
                    continue;
                }
                (path.Length > 0 ? Folder(document, path).Secrets : document.Secrets).Add(secret);
            }
            return document;
        }

        /// <summary>
        /// The records of a CSV text as CSV has them: fields between delimiters; a quoted field holds
        /// delimiters, line breaks and doubled quotes. A record with a stray quote or a quote that is
        /// not closed gets an error, and reading goes on with the next one. Empty lines are skipped.
        /// </summary>
        public static List<(int Line, List<string> Fields, string Error)> ReadCsv(string text, char delimiter)
        {
            // A character-by-character state machine. quoted means the reader is inside quotes,
            // closed that the current field's closing quote has been seen, start is the line the
            // current record began on, and error holds only the first problem of this record.
            var records = new List<(int Line, List<string> Fields, string Error)>();
            var fields = new List<string>();
            var field = new StringBuilder();
            int line = 1, start = 1;
            bool quoted = false, closed = false;
            string error = null;
            // The current field is always appended, so a record has at least one field. A record
            // made of a single empty, unquoted field is an empty line and is dropped, while a line
            // holding only "" is kept because closed is set. Resetting start to line numbers the
            // next record with the line after the break, since line was already advanced for the
            // '\n'.
            void EndRecord()
            {
                fields.Add(field.ToString());
                if (fields.Count > 1 || fields[0].Length > 0 || closed || error != null)
                {
                    records.Add((start, fields, error));
                }
                (fields, error, closed, start) = (new List<string>(), null, false, line);
                field.Clear();
            }
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                // Only '\n' advances the count, and it does so before the character is handled, so
                // a break inside quotes advances it too.
                line += c == '\n' ? 1 : 0;
                if (quoted)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        // Inside quotes, a doubled quote stands for one quote and both characters
                        // are consumed: "a""b" reads as a"b.
                        field.Append(text[++i]);
                    }
                    else
                    {
                        (quoted, closed) = (false, true);
                    }
                }
                else if (c == delimiter)
                {
                    // A delimiter outside quotes ends the field, and closed is cleared so the next
                    // field may be quoted.
                    fields.Add(field.ToString());
                    field.Clear();
                    closed = false;
                }
                else if (c == '\n' || (c == '\r' && (i + 1 == text.Length || text[i + 1] != '\n')))
                {
                    // A record ends at '\n' or at a lone '\r'; the '\r' of "\r\n" falls through to
                    // the last branch and is skipped there, so the pair ends one record.
                    EndRecord();
                }
                else if (c == '"' && field.Length == 0 && !closed)
                {
                    // A quote opens quoting only as the first character of a field that has not
                    // been quoted yet.
                    quoted = true;
                }
                else if (c != '\r')
                {
                    // Any other character is kept even when it raises an error, so the record
                    // still has all its fields. ??= keeps the first error: ab"c is read as the
                    // field ab"c with "a quote inside a field that is not quoted", and "a"b gives
                    // "text after a closing quote".
                    error ??= closed ? $"Line {line}: text after a closing quote" : c == '"' ? $"Line {line}: a quote inside a field that is not quoted" : null;
                    field.Append(c);
                }
            }
            // A quote still open at the end means the rest of the text was read into one field;
            // the error names the line where the record began.
            error ??= quoted ? $"Line {start}: a quoted field is not closed" : null;
            // Flushes the last record even without a trailing break; after a trailing break this
            // is an empty record and EndRecord drops it.
            EndRecord();
            return records;
        }

        /// <summary>
        /// CSV records as connections of a type. columns gives the field that each property
        /// (Name, Host, Port, Domain, UserName, Password, Folder) reads, or -1; a folder path ("A/B"
        /// or "A\B") puts the connection into those folders. A record that cannot be read, or lacks a
        /// name, a host or a valid port, is reported in the failures.
        /// </summary>
        public static LocalRepositoryData ReadCsv(IEnumerable<(int Line, List<string> Fields, string Error)> records, int columnCount, SecretType type, IReadOnlyDictionary<string, int> columns, List<string> failures)
        {
            // Records with a parse error or the wrong number of fields are reported and skipped
            // before Value indexes into their fields.
            var document = new LocalRepositoryData();
            foreach (var (line, fields, error) in records)
            {
                // A property missing from columns, or mapped to -1, reads as an empty string;
                // other values are trimmed.
                string Value(string property) => columns.TryGetValue(property, out var column) && column >= 0 ? fields[column].Trim() : string.Empty;
                if (error != null || fields.Count != columnCount)
                {
                    failures.Add(error ?? $"Line {line}: {fields.Count} fields where {columnCount} were expected");
                    continue;
                }
                var (name, host, port) = (Value("Name"), Value("Host"), Value("Port"));
                if (name.Length == 0 || host.Length == 0)
                {
                    failures.Add($"Line {line}: no name or host");
                    continue;
                }
                // NumberStyles.None rejects signs and separators, so "+22", "-1", "0" and "65536"
                // are refused, while "3390" passes.
                if (port.Length > 0 && !(int.TryParse(port, NumberStyles.None, CultureInfo.InvariantCulture, out var number) && number is > 0 and < 65536))
                {
                    failures.Add($"Line {line}: the port \"{port}\" is not a number from 1 to 65535");
                    continue;
                }
                // An empty port becomes 22 for SSH and 3389 for any other type.
                port = port.Length > 0 ? port : type == SecretType.SSH ? "22" : "3389";
                // Any type other than SSH gets an RDP model, and only that model keeps the Domain
                // column.
                var secret = Connection(name, type, type == SecretType.SSH ? new SshSecret { ComputerName = host, Port = port } : new RdpSecret { ComputerName = host, Port = port, Domain = Value("Domain") }, Value("UserName"));
                // An empty password column leaves the connection without a password.
                secret.Password = Value("Password").Length > 0 ? new SecStr(Value("Password")) : null;
                // Both separators split, and the parts are trimmed: "Lab / Linux\Web" gives
                // ["Lab", "Linux", "Web"].
                var path = Value("Folder").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                (path.Length > 0 ? Folder(document, path).Secrets : document.Secrets).Add(secret);
            }
            return document;
        }

        /// <summary>
        /// The folder at a path of the document, made where it is missing.
        /// </summary>
        private static LocalFolder Folder(LocalRepositoryData document, IEnumerable<string> path)
        {
            // Walks name by name from the document root, reusing a folder whose name matches
            // exactly and adding one otherwise: for ["A", "B"] with A present, B is added under A.
            // An empty path returns null, which is why callers only pass a path with at least one
            // name.
            LocalFolder folder = null;
            foreach (var name in path)
            {
                var folders = folder?.Folders ?? document.Folders;
                var next = folders.FirstOrDefault(existing => existing.Name == name);
                if (next == null)
                {
                    folders.Add(next = new LocalFolder { Name = name });
                }
                folder = next;
            }
            return folder;
        }

        /// <summary>
        /// Credentials are Local with the user name when one is given, otherwise None with a null
        /// user name.
        /// </summary>
        private static LocalSecret Connection(string name, SecretType type, object model, string userName)
        {
            return new LocalSecret
            {
                Name = name,
                Type = type,
                Secret = model,
                CredentialsType = string.IsNullOrEmpty(userName) ? CredentialsType.None : CredentialsType.Local,
                UserName = string.IsNullOrEmpty(userName) ? null : userName
            };
        }

        /// <summary>
        /// "host:port" (the port is optional).
        /// </summary>
        private static (string Host, string Port) HostAndPort(string address, string defaultPort)
        {
            // Only the last colon is considered, and the port is split off only when the colon is
            // not the first character and what follows is all digits: "srv:3390" gives ("srv",
            // "3390"), while "srv" and "srv:rdp" keep the whole text as host with the default
            // port.
            var colon = address.LastIndexOf(':');
            return colon > 0 && int.TryParse(address[(colon + 1)..], NumberStyles.None, CultureInfo.InvariantCulture, out _)
                ? (address[..colon].Trim(), address[(colon + 1)..])
                : (address.Trim(), defaultPort);
        }
    }
}
