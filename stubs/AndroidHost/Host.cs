// Stand-in for Android's launcher and the user: plays the phone for the app (the program's start).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Stubs;

namespace AndroidHost
{
    /// <summary>
    /// Plays the phone for the app: makes the device, runs its main thread, starts the app with the
    /// launch intent and passes the user's and the world's events to it, each on the main thread.
    /// Everything the phone shows comes back as one "KIND TEXT" line.
    /// </summary>
    public sealed class Host
    {
        readonly Thread mainThread = new Thread(Phone.RunMainLoop) { Name = "main", IsBackground = true };
        readonly Action<string> output;
        bool ended;

        Host(Action<string> output)
        {
            this.output = output;
        }

        /// <summary>
        /// [--device DIR] [--package DIR] [--sdk N] [--deny-permissions] [--send FILE]… [--extra KEY=VALUE]… [--app PACKAGE=HANDLES]…
        /// --package names the installed app's files (Assets/, Resources/, Properties/); default: this program's folder.
        /// --app installs another app, handling a URL scheme or an intent action.
        /// </summary>
        public static Host Launch(string[] args, Action<string> output)
        {
            string device = "device", package = null;
            var sdk = 33;
            var deny = false;
            var send = new List<string>();
            var extras = new List<string>();
            var apps = new List<string>();
            for (var i = 0; i < args.Length; i++)
            {
                var option = args[i];
                string Value() => ++i < args.Length ? args[i] : throw new ArgumentException(option + " needs a value");
                switch (option)
                {
                    case "--device": device = Value(); break;
                    case "--package": package = Value(); break;
                    case "--sdk": sdk = int.Parse(Value()); break;
                    case "--deny-permissions": deny = true; break;
                    case "--send": send.Add(Path.GetFullPath(Value())); break;
                    case "--extra": extras.Add(Value()); break;
                    case "--app": apps.Add(Value()); break;
                    default: throw new ArgumentException("Unknown option " + option);
                }
            }

            // The phone's language follows LANG, e.g. nl_NL.UTF-8.
            var lang = Environment.GetEnvironmentVariable("LANG")?.Split('.')[0].Replace('_', '-');
            if (!string.IsNullOrEmpty(lang) && lang != "C" && lang != "POSIX")
            {
                var culture = CultureInfo.GetCultureInfo(lang);
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            }

            Phone.Reset(device, sdk, deny);
            if (package != null)
                Phone.PackageDirectory = Path.GetFullPath(package);
            Phone.Apps.AddRange(apps.Select(app => app.Split('=', 2)).Select(pair => (pair[0], pair[1])));
            Phone.Reported += output;
            var host = new Host(output);
            var intent = LaunchIntent(send, extras);
            Phone.Post(() => AndroidSystem.Launch(typeof(Belnono.Droid.MainActivity).Assembly, intent));
            host.mainThread.Start();
            return host;
        }

        /// <summary>MAIN, or SEND / SEND_MULTIPLE of the files' URIs with their common type; the extras added.</summary>
        static Intent LaunchIntent(List<string> send, List<string> extras)
        {
            Intent intent;
            if (send.Count == 0)
            {
                intent = new Intent(Intent.ActionMain);
            }
            else
            {
                var uris = send.Select(file => Android.Net.Uri.FromFile(new Java.IO.File(file))).ToList();
                var types = send.Select(MimeTypes.GetMimeType).Distinct().ToList();
                var type = types.Count == 1 ? types[0] : types.Select(t => t.Split('/')[0]).Distinct().Count() == 1 ? types[0].Split('/')[0] + "/*" : "*/*";
                intent = send.Count == 1
                    ? new Intent(Intent.ActionSend).SetType(type).PutExtra(Intent.ExtraStream, uris[0])
                    : new Intent(Intent.ActionSendMultiple).SetType(type).PutParcelableArrayListExtra(Intent.ExtraStream, uris);
            }
            foreach (var extra in extras)
            {
                var pair = extra.Split('=', 2);
                intent.PutExtra(pair[0], pair.Length > 1 ? pair[1] : "");
            }
            return intent;
        }

        public bool IsRunning => mainThread.IsAlive;

        /// <summary>
        /// Runs one event on the main thread: open URL, back, select, console TEXT, upload, quit, scan [TEXT],
        /// push KEY=VALUE&amp;…, token, tap, pick [PATH], dialog yes|no.
        /// </summary>
        public void Send(string eventLine)
        {
            var space = eventLine.IndexOf(' ');
            var verb = space < 0 ? eventLine : eventLine.Substring(0, space);
            var rest = space < 0 ? null : eventLine.Substring(space + 1);
            Action action = verb switch
            {
                "open" => () => AndroidSystem.Open(rest),
                "back" => AndroidSystem.Back,
                "select" => AndroidSystem.LongPress,
                "console" => () => AndroidSystem.Console(rest ?? ""),
                "upload" => AndroidSystem.Upload,
                "quit" => AndroidSystem.Quit,
                "scan" => () => AndroidSystem.Scan(rest),
                "push" => () => AndroidSystem.Push((rest ?? "").Split('&', StringSplitOptions.RemoveEmptyEntries).Select(pair => pair.Split('=', 2))
                    .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => (object)Uri.UnescapeDataString(pair.Length > 1 ? pair[1] : ""))),
                "token" => AndroidSystem.NewPushToken,
                "tap" => AndroidSystem.Tap,
                "pick" => () => AndroidSystem.Pick(rest),
                "dialog" when rest == "yes" || rest == "no" => () => AndroidSystem.PressDialog(rest == "yes"),
                _ => () => Phone.Report("unknown", eventLine)
            };
            Phone.Post(action);
        }

        /// <summary>Quits the app (unless it has ended) and waits for its main loop to end.</summary>
        public void Quit()
        {
            if (mainThread.IsAlive)
                Send("quit");
            WaitForExit(TimeSpan.FromSeconds(20));
        }

        /// <summary>
        /// Waits for the main loop to end; then the process-wide state the app left (the shared logger's
        /// outputs, the certificate callback) is dropped, as the end of the app's process would.
        /// </summary>
        public bool WaitForExit(TimeSpan timeout)
        {
            if (!mainThread.Join(timeout))
                return false;
            if (!ended)
            {
                ended = true;
                Phone.Reported -= output;
                var logger = MeldeTo.Logging.Logger.Instance;
                var outputs = (List<MeldeTo.Logging.LogOutput>)typeof(MeldeTo.Logging.Logger).GetField("outputs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logger);
                foreach (var logOutput in outputs.ToArray())
                    logger.RemoveLogOutput(logOutput);
#pragma warning disable SYSLIB0014
                System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
#pragma warning restore SYSLIB0014
            }
            return true;
        }
    }
}
