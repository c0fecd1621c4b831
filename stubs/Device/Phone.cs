using System;
using System.Collections.Concurrent;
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
            queue = new BlockingCollection<Action>();
        }

        public static void Report(string kind, string text)
        {
            Reported?.Invoke(kind + " " + text);
        }

        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        public static void Post(Action action) => queue.Add(action);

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
        public static void Quit() => Post(() => queue.CompleteAdding());
    }
}
