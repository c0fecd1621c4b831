// Stand-in for the phone itself: its device directory, SDK level, permission answers, main thread
// and the line-per-event channel through which the host shows what the phone shows.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Stubs
{
    /// <summary>
    /// Stand-in for the phone itself, shared by every other stand-in here: the device directory
    /// (app data, Download, DCIM), the SDK level, the answer to permission requests, the main
    /// thread's queue, and the channel that reports what the phone shows to the host.
    /// </summary>
    public static class Phone
    {
        public static string Directory { get; private set; } = Path.GetFullPath("device");
        public static string DataDirectory => Path.Combine(Directory, "data");
        public static int SdkInt { get; set; } = 33;
        public static bool DenyPermissions { get; set; }

        /// <summary>The other apps installed: each package with the URL scheme or intent action it handles (none unless the host names them).</summary>
        public static List<(string Package, string Handles)> Apps { get; private set; } = new List<(string Package, string Handles)>();

        /// <summary>The installed app's files (Assets/, Resources/, Properties/): the program's folder unless the host names another.</summary>
        public static string PackageDirectory { get; set; } = AppContext.BaseDirectory;

        /// <summary>What the stand-ins keep while this device runs (cookies, dialogs, notifications…); made anew by Reset.</summary>
        public static ConcurrentDictionary<Type, object> Session { get; private set; } = new ConcurrentDictionary<Type, object>();

        /// <summary>This start's T, made on first use.</summary>
        public static T Kept<T>(Func<T> make)
        {
            lock (Session)
                return (T)Session.GetOrAdd(typeof(T), _ => make());
        }

        /// <summary>Every line the phone shows: loads, scripts, intents, dialogs, toasts, logs.</summary>
        public static event Action<string> Reported;

        static BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread mainThread;

        /// <summary>Starts a new device on DIR: its folders are made, the main queue emptied.</summary>
        public static void Reset(string directory, int sdkInt = 33, bool denyPermissions = false)
        {
            Directory = Path.GetFullPath(directory);
            System.IO.Directory.CreateDirectory(DataDirectory);
            SdkInt = sdkInt;
            DenyPermissions = denyPermissions;
            Apps = new List<(string Package, string Handles)>();
            PackageDirectory = AppContext.BaseDirectory;
            Session = new ConcurrentDictionary<Type, object>();
            queue = new BlockingCollection<Action>();
        }

        public static void Report(string kind, string text)
        {
            Reported?.Invoke(kind + " " + text);
        }

        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        /// <summary>Queues for the main thread; once the main loop has ended the work is dropped.</summary>
        public static void Post(Action action) => Post(queue, action);

        static void Post(BlockingCollection<Action> target, Action action)
        {
            try
            {
                target.Add(action);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>Runs at once on the main thread, else queues, as Android's RunOnUiThread.</summary>
        public static void RunOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                Post(action);
        }

        /// <summary>Makes the calling thread the main thread and runs its queue until Quit.</summary>
        public static void RunMainLoop()
        {
            mainThread = Thread.CurrentThread;
            var current = queue;
            // As on Android, an await begun on the main thread continues there.
            SynchronizationContext.SetSynchronizationContext(new MainContext(current));
            foreach (var action in current.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    Report("exception", exception.ToString());
                }
            }
        }

        /// <summary>Ends the main loop once the queued work before it has run.</summary>
        public static void Quit()
        {
            var current = queue;
            Post(current, () => current.CompleteAdding());
        }

        sealed class MainContext : SynchronizationContext
        {
            readonly BlockingCollection<Action> target;

            public MainContext(BlockingCollection<Action> target)
            {
                this.target = target;
            }

            public override void Post(SendOrPostCallback callback, object state) => Phone.Post(target, () => callback(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
