// Stands in for a Secret Server's secret access rules: a comment (with a ticket), check-out for a
// time (one user at a time), approval of an access request by an approver, a double-lock password
// and step-up MFA (a platform token from the plain page GET /stepup). A read that does not meet the
// rule is refused with 403 and a code; the lists answer each secret's access state for the user.
// Approvers approve through POST /requests/<id>/approve, or a line "approve <id>" on the console.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;

namespace SecretServer
{
    public static partial class Program
    {
        private static readonly List<AccessRequestData> requests = new List<AccessRequestData>();
        private static readonly Dictionary<int, (string User, DateTime Expires)> checkOuts = new Dictionary<int, (string, DateTime)>();
        private static readonly HashSet<(string Token, int SecretId)> commented = new HashSet<(string, int)>();
        private static readonly HashSet<(string Token, int SecretId)> doubleLockOpened = new HashSet<(string, int)>();
        private static readonly Dictionary<string, (string User, int SecretId, DateTime Expires)> platformTokens = new Dictionary<string, (string, int, DateTime)>();
        private static string callToken;

        /// <summary>The calls on a secret's access (POST /secrets/&lt;id&gt;/comment ...) and on requests; null: not one of them.</summary>
        private static object RouteAccess(string method, string path, HttpListenerRequest request, UserData user)
        {
            var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (method == "GET" && path == "/requests")
            {
                return requests.Where(item => item.Status == "Pending" && IsApprover(user, Find(item.SecretId)));
            }
            if (method == "POST" && parts.Length == 3 && parts[0] == "requests" && parts[2] == "approve" && int.TryParse(parts[1], out var requestId))
            {
                return Approve(requestId, user.UserName);
            }
            if (parts.Length != 3 || parts[0] != "secrets" || !int.TryParse(parts[1], out var secretId))
            {
                return null;
            }
            var secret = VisibleSecrets(user).FirstOrDefault(candidate => candidate.Id == secretId)
                ?? throw new CallException(404, $"Secret {secretId} not found.");
            var rule = secret.Access ?? new AccessRuleData();
            var body = method == "POST" ? ReadBody<JsonElement>(request) : default;
            string Text(string name) => body.ValueKind == JsonValueKind.Object && body.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
            var mine = checkOuts.TryGetValue(secretId, out var checkOut) && checkOut.Expires > DateTime.UtcNow && Same(checkOut.User, user.UserName);
            switch (method + " " + parts[2])
            {
                case "GET access":
                    break;
                case "POST comment":
                    if (string.IsNullOrWhiteSpace(Text("comment")))
                    {
                        throw new CallException(400, "A comment is required.");
                    }
                    CheckTicket(rule, Text("ticketNumber"));
                    commented.Add((callToken, secretId));
                    break;
                case "POST checkout":
                    if (rule.CheckOutMinutes is not int minutes)
                    {
                        throw new CallException(400, "The secret is not checked out.");
                    }
                    if (!mine && checkOuts.TryGetValue(secretId, out var other) && other.Expires > DateTime.UtcNow)
                    {
                        throw new CallException(409, $"The secret is checked out by {other.User}.", "CheckedOut");
                    }
                    if (rule.Comment && !commented.Contains((callToken, secretId)))
                    {
                        throw new CallException(403, "A comment is required to check out the secret.", "CheckOutAndCommentRequired");
                    }
                    checkOuts[secretId] = (user.UserName, DateTime.UtcNow.AddMinutes(minutes));
                    break;
                case "POST extend":
                case "POST checkin":
                    if (!mine)
                    {
                        throw new CallException(409, "The secret is not checked out by you.");
                    }
                    if (parts[2] == "checkin")
                    {
                        checkOuts.Remove(secretId);
                    }
                    else
                    {
                        checkOuts[secretId] = (user.UserName, DateTime.UtcNow.AddMinutes(rule.CheckOutMinutes ?? 0));
                    }
                    break;
                case "POST doublelock":
                    if (rule.DoubleLockPassword == null || rule.DoubleLockPassword != Text("password"))
                    {
                        throw new CallException(403, "The DoubleLock password is wrong.", "DoubleLock");
                    }
                    doubleLockOpened.Add((callToken, secretId));
                    break;
                case "POST request":
                    var reason = Text("reason");
                    if (rule.Approvers.Count == 0 || string.IsNullOrWhiteSpace(reason))
                    {
                        throw new CallException(400, rule.Approvers.Count == 0 ? "The secret needs no approval." : "A reason is required.");
                    }
                    CheckTicket(rule, Text("ticketNumber"));
                    var start = DateTime.Parse(Text("startDate") ?? "", null, System.Globalization.DateTimeStyles.AdjustToUniversal);
                    var end = DateTime.Parse(Text("endDate") ?? "", null, System.Globalization.DateTimeStyles.AdjustToUniversal);
                    if (end <= start || end <= DateTime.UtcNow)
                    {
                        throw new CallException(400, "The request must end after it starts, in the future.");
                    }
                    CancelRequests(user, secretId);
                    requests.Add(new AccessRequestData { Id = requests.Count + 1, SecretId = secretId, UserName = user.UserName, Reason = reason, TicketNumber = Text("ticketNumber"), StartDate = start, EndDate = end, Status = "Pending" });
                    break;
                case "POST cancelrequest":
                    CancelRequests(user, secretId);
                    break;
                default:
                    return null;
            }
            return Describe(secret, false, user);
        }

        /// <summary>Why the user may not read the secret now (a code and a message), null when they may.</summary>
        private static (string Code, string Message)? AccessError(UserData user, SecretData secret, string platformToken)
        {
            var rule = secret.Access;
            if (rule == null)
            {
                return null;
            }
            if (rule.Approvers.Count > 0 && !IsApprover(user, secret))
            {
                var request = requests.LastOrDefault(item => item.SecretId == secret.Id && Same(item.UserName, user.UserName) && item.Status != "Canceled" && item.EndDate > DateTime.UtcNow);
                if (request == null)
                {
                    return ("ApprovalRequired", "Access to the secret needs an approved request.");
                }
                if (request.Status != "Approved" || request.StartDate > DateTime.UtcNow)
                {
                    return ("ApprovalPending", $"Your access request {request.Id} is waiting for approval.");
                }
            }
            if (rule.StepUpMfa && !(platformToken != null && platformTokens.TryGetValue(platformToken, out var stepUp) && Same(stepUp.User, user.UserName) && stepUp.SecretId == secret.Id && stepUp.Expires > DateTime.UtcNow))
            {
                return ("StepUpMfa", "Verify your identity (step-up MFA) to read the secret.");
            }
            if (rule.DoubleLockPassword != null && !doubleLockOpened.Contains((callToken, secret.Id)))
            {
                return ("DoubleLock", "The secret is protected by a DoubleLock password.");
            }
            if (rule.CheckOutMinutes != null && checkOuts.TryGetValue(secret.Id, out var checkOut) && checkOut.Expires > DateTime.UtcNow)
            {
                return Same(checkOut.User, user.UserName) ? null : ("CheckedOut", $"The secret is checked out by {checkOut.User}.");
            }
            if (rule.CheckOutMinutes != null)
            {
                return rule.Comment && !commented.Contains((callToken, secret.Id)) ? ("CheckOutAndCommentRequired", "A comment and a check-out are required.") : ("CheckOutRequired", "The secret must be checked out.");
            }
            return rule.Comment && !commented.Contains((callToken, secret.Id)) ? ("CommentRequired", "A comment is required to read the secret.") : null;
        }

        private static void CheckAccess(UserData user, SecretData secret, string platformToken)
        {
            if (AccessError(user, secret, platformToken) is { } error)
            {
                throw new CallException(403, error.Message, error.Code);
            }
        }

        /// <summary>The access state the lists answer: the error (null: none), the check-out and the ticket systems.</summary>
        private static object AccessState(UserData user, SecretData secret)
        {
            var rule = secret.Access;
            if (rule == null)
            {
                return null;
            }
            var error = AccessError(user, secret, null);
            var held = checkOuts.TryGetValue(secret.Id, out var checkOut) && checkOut.Expires > DateTime.UtcNow;
            return new
            {
                Error = error?.Code,
                error?.Message,
                rule.CheckOutMinutes,
                CheckedOutBy = held ? checkOut.User : null,
                CheckOutMinutesRemaining = held ? (int?)Math.Ceiling((checkOut.Expires - DateTime.UtcNow).TotalMinutes) : null,
                TicketSystems = rule.Ticket ? data.TicketSystems : new List<TicketSystemData>(),
            };
        }

        /// <summary>The plain step-up page: a platform token for the user and secret, valid five minutes.</summary>
        private static object StepUp(NameValueCollection query)
        {
            var user = data.Users.FirstOrDefault(candidate => Same(candidate.UserName, query["user"]))
                ?? throw new CallException(401, "Unknown user.");
            var secretId = int.Parse(query["secretId"] ?? "");
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            platformTokens[token] = (user.UserName, secretId, DateTime.UtcNow.AddMinutes(5));
            return new { accessToken = token, expiresIn = 300 };
        }

        private static object Approve(int requestId, string approver)
        {
            var request = requests.FirstOrDefault(item => item.Id == requestId && item.Status == "Pending")
                ?? throw new CallException(404, $"No pending request {requestId}.");
            if (!data.Users.Any(candidate => Same(candidate.UserName, approver) && IsApprover(candidate, Find(request.SecretId))))
            {
                throw new CallException(403, $"{approver} does not approve requests for secret {request.SecretId}.");
            }
            request.Status = "Approved";
            request.ApprovedBy = approver;
            return request;
        }

        /// <summary>Lines on standard input: "approve &lt;requestId&gt;" approves as the secret's first approver.</summary>
        private static void ReadConsole()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != 2 || words[0] != "approve" || !int.TryParse(words[1], out var requestId))
                {
                    Console.WriteLine("usage: approve <requestId>");
                    continue;
                }
                lock (data)
                {
                    try
                    {
                        var secret = Find(requests.FirstOrDefault(item => item.Id == requestId)?.SecretId ?? 0);
                        Approve(requestId, secret?.Access?.Approvers.FirstOrDefault() ?? "");
                        Console.WriteLine($"request {requestId} approved");
                    }
                    catch (CallException exception)
                    {
                        Console.WriteLine(exception.Message);
                    }
                }
            }
        }

        private static void CheckTicket(AccessRuleData rule, string ticketNumber)
        {
            if (rule.Ticket && data.TicketSystems.Any(system => system.ForceRequireTicketNumber != "Optional") && string.IsNullOrWhiteSpace(ticketNumber))
            {
                throw new CallException(400, "A ticket number is required.");
            }
        }

        private static void CancelRequests(UserData user, int secretId)
        {
            foreach (var request in requests.Where(item => item.SecretId == secretId && Same(item.UserName, user.UserName) && item.Status == "Pending"))
            {
                request.Status = "Canceled";
            }
        }

        private static bool IsApprover(UserData user, SecretData secret)
        {
            return secret?.Access?.Approvers.Any(name => Same(name, user.UserName)) == true;
        }

        private static SecretData Find(int secretId)
        {
            return data.Secrets.FirstOrDefault(secret => secret.Id == secretId);
        }
    }
}
