using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Belnono.Tests
{
    /// <summary>
    /// The app started by the host's launch code on a fresh temporary device; collects what the phone
    /// shows ("KIND TEXT" lines), sends events, waits for lines; Dispose quits and deletes the device.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        readonly List<string> lines = new List<string>();
        int mark;
        AndroidHost.Host host;

        /// <param name="args">Host options besides --device (e.g. "--extra", "navigateTo=x").</param>
        /// <param name="seed">Runs on the new device before the start, e.g. to store Settings.</param>
        /// <param name="package">Edits a copy of the installed app's files (Assets/, Resources/, Properties/) the start then uses.</param>
        public TestApp(string[] args = null, Action seed = null, Action<string> package = null)
        {
            Device = Path.Combine(Path.GetTempPath(), "belnono-app-" + Guid.NewGuid().ToString("N"));
            Stubs.Phone.Reset(Device);
            seed?.Invoke();
            args ??= new string[0];
            if (package != null)
            {
                var copy = Path.Combine(Device, "package");
                foreach (var file in new[] { "Assets", "Resources", "Properties" }.SelectMany(folder => Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, folder), "*", SearchOption.AllDirectories)))
                {
                    var target = Path.Combine(copy, Path.GetRelativePath(AppContext.BaseDirectory, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
                package(copy);
                args = args.Concat(new[] { "--package", copy }).ToArray();
            }
            Start(args);
        }

        public string Device { get; }

        public string[] Lines
        {
            get
            {
                lock (lines)
                    return lines.ToArray();
            }
        }

        /// <summary>Quits and starts the app again on the same device.</summary>
        public void Restart(params string[] args)
        {
            host.Quit();
            lock (lines)
            {
                lines.Clear();
                mark = 0;
            }
            Start(args);
        }

        /// <summary>Sends an event; later waits look only at the lines that follow it.</summary>
        public void Send(string eventLine)
        {
            lock (lines)
                mark = lines.Count;
            host.Send(eventLine);
        }

        public string WaitFor(string text, int seconds = 15) => WaitFor(line => line.Contains(text), seconds, "\"" + text + "\"");

        /// <summary>The first line since the last Send that matches, waiting at most the given seconds.</summary>
        public string WaitFor(Func<string, bool> match, int seconds = 15, string what = "a matching line")
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            lock (lines)
            {
                while (true)
                {
                    var found = lines.Skip(mark).FirstOrDefault(match);
                    if (found != null)
                        return found;
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        throw new TimeoutException("No " + what + " within " + seconds + " s. Lines:\n" + string.Join("\n", lines));
                    Monitor.Wait(lines, left);
                }
            }
        }

        void Start(string[] args) => host = AndroidHost.Host.Launch(new[] { "--device", Device }.Concat(args).ToArray(), Add);

        void Add(string line)
        {
            lock (lines)
            {
                lines.Add(line);
                Monitor.PulseAll(lines);
            }
        }

        public void Dispose()
        {
            host.Quit();
            try
            {
                Directory.Delete(Device, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
