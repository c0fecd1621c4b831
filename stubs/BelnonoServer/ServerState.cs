// Stand-in for the CRM server's data: its users, the tokens it issues, the one-time request
// tokens of QR sign-in, the push tokens registered per user, the history notes and the file store.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace BelnonoServer
{
    public class User
    {
        public string Name { get; set; }

        public string Password { get; set; }

        /// <summary>The code the user must give as TOTP on a version 3 REST sign-in; null when none.</summary>
        public string Totp { get; set; }
    }

    public class Note
    {
        public int Id { get; set; }

        public string Author { get; set; }

        public string OrganisationId { get; set; }

        public string Content { get; set; }

        public DateTime Added { get; set; }
    }

    /// <summary>
    /// In-memory state of one server; the app registers it as a service, so in-process tests read
    /// it through app.Services.
    /// </summary>
    public class ServerState
    {
        public Dictionary<string, User> Users { get; } = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The first --user, whom a redeemed request token signs in.</summary>
        public User FirstUser { get; private set; }

        /// <summary>Issued token → user name.</summary>
        public ConcurrentDictionary<string, string> Tokens { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>Request token → redeemed yet.</summary>
        public ConcurrentDictionary<string, bool> RequestTokens { get; } = new ConcurrentDictionary<string, bool>();

        /// <summary>User name → registered Firebase tokens.</summary>
        public ConcurrentDictionary<string, HashSet<string>> PushTokens { get; } = new ConcurrentDictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        public List<Note> Notes { get; } = new List<Note>();

        /// <summary>Each request answered, in order, as "METHOD RAW-TARGET STATUS".</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public string FilesDirectory { get; private set; }

        public HashSet<string> Apis { get; private set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "rest", "soap3", "soap1" };

        public bool LegacyAuth { get; private set; }

        /// <summary>Takes this server's own options out of args and hands back the rest (--urls…) for ASP.NET Core.</summary>
        public string[] ParseArguments(string[] args)
        {
            var rest = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : "";
                switch (args[i])
                {
                    case "--user":
                        var parts = value.Split(':', 3);
                        var user = new User() { Name = parts[0], Password = parts.Length > 1 ? parts[1] : "", Totp = parts.Length > 2 ? parts[2] : null };
                        Users[user.Name] = user;
                        FirstUser ??= user;
                        i++;
                        break;
                    case "--request-token":
                        RequestTokens[value] = false;
                        i++;
                        break;
                    case "--files":
                        FilesDirectory = Path.GetFullPath(value);
                        i++;
                        break;
                    case "--apis":
                        Apis = new HashSet<string>(value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries), StringComparer.OrdinalIgnoreCase);
                        i++;
                        break;
                    case "--legacy-auth":
                        LegacyAuth = true;
                        break;
                    default:
                        rest.Add(args[i]);
                        break;
                }
            }
            // Without --files, a fresh folder under the temporary directory holds the files.
            FilesDirectory ??= Path.Combine(Path.GetTempPath(), "BelnonoServer-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(4)));
            Directory.CreateDirectory(FilesDirectory);
            return rest.ToArray();
        }

        /// <summary>A new random token (32 lower-case hex characters) mapped to the user.</summary>
        public string Issue(string userName)
        {
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            Tokens[token] = userName;
            return token;
        }

        public User Find(string userName, string password)
        {
            return userName != null && Users.TryGetValue(userName, out var user) && user.Password == password ? user : null;
        }

        /// <summary>The user of an issued token (quotes around it are ignored), or null.</summary>
        public string UserOf(string token)
        {
            return token != null && Tokens.TryGetValue(token.Trim().Trim('"'), out var user) ? user : null;
        }

        /// <summary>Redeems an unused request token once: a new token for the first user, else null.</summary>
        public string Redeem(string requestToken)
        {
            if (requestToken == null || FirstUser == null || !RequestTokens.TryUpdate(requestToken, true, false))
                return null;
            return Issue(FirstUser.Name);
        }

        public void SetPushToken(string userName, string pushToken, bool register)
        {
            var set = PushTokens.GetOrAdd(userName, _ => new HashSet<string>());
            lock (set)
            {
                if (!register)
                    set.RemoveWhere(t => pushToken == null || t == pushToken);
                else
                    set.Add(pushToken);
            }
        }

        public Note AddNote(string author, string organisationId, string content)
        {
            lock (Notes)
            {
                var note = new Note() { Id = Notes.Count + 1, Author = author, OrganisationId = organisationId, Content = content ?? "", Added = DateTime.UtcNow };
                Notes.Add(note);
                return note;
            }
        }

        public List<Note> SelectNotes(Func<Note, bool> predicate, int max = int.MaxValue)
        {
            lock (Notes)
            {
                return Notes.Where(predicate).Take(Math.Max(0, max)).ToList();
            }
        }

        /// <summary>The file in the files folder named by the last part of name (so nothing outside it is reached).</summary>
        public string FilePath(string name)
        {
            name = Path.GetFileName(name ?? "");
            return name == "" || name == "." || name == ".." ? null : Path.Combine(FilesDirectory, name);
        }
    }
}
