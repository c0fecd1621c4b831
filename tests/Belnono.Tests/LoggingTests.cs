using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MeldeTo.Logging;
using Xunit;

namespace Belnono.Tests
{
    public class LoggingTests : IDisposable
    {
        static readonly string NL = Environment.NewLine;
        readonly string dir = Path.Combine(Path.GetTempPath(), "meldeto-" + Guid.NewGuid().ToString("N"));

        // Records what the logger hands an output ("|" marks a line break) and whether it was disposed.
        class Probe : LogOutput
        {
            public readonly List<string> Got = new List<string>();
            public bool Disposed;

            public override void Append(LogEntry entry)
            {
                Got.Add(entry.ToString());
            }

            public override void AppendLine(LogEntry entry)
            {
                Got.Add(entry + "|");
            }

            public override void Dispose()
            {
                Disposed = true;
            }
        }

        // Fails on every line, as an output whose file has gone would.
        class Broken : LogOutput
        {
            public override void AppendLine(LogEntry entry)
            {
                throw new IOException("gone");
            }
        }

        // A worker that is not a background thread keeps the process alive when nothing disposes its owner.
        static bool WorkerRunsInBackground(object owner)
        {
            return ((Thread)owner.GetType().GetField("workerThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).IsBackground;
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        static string Unstamp(string text)
        {
            return Regex.Replace(text, @"^\[\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\.\d{3}\] ", "[S] ", RegexOptions.Multiline);
        }

        static string[] Texts(ListLogOutput list)
        {
            return list.GetLog(false).Select(e => e.ToString()).ToArray();
        }

        [Fact]
        public void LoggerHandsEntriesInOrderToEveryOutputAndDisposeWaits()
        {
            Logger logger = Logger.CreateLogger();
            Probe first = new Probe(), second = new Probe(), removed = new Probe();
            Assert.True(WorkerRunsInBackground(logger));
            // An output that throws does not hold back the entries, nor the outputs after it.
            logger.AddLogOutput(new Broken());
            logger.AddLogOutput(first);
            logger.AddLogOutput(removed);
            logger.AddLogOutput(second);
            logger.RemoveLogOutput(removed);
            logger.Information("info");
            logger.Warning("warn");
            logger.Error("err", new InvalidOperationException("boom"));
            logger.Fatal("fatal", null);
            logger.AddFormat("{0}+{1}", 1, 2);
            logger.Log(new Text("entry"));
            logger.Append("part");
            logger.Append(new Information("more"));
            logger.AppendLine("text");
            logger.AppendLine(new BlankLine());
            for (int i = 0; i < 200; i++)
            {
                logger.AppendLine(i.ToString());
            }
            // No wait before Dispose: it must let the worker empty the queue first.
            logger.Dispose();
            string[] expected = new[] { "(Info) info|", "(Warning) warn|", "(Error) err" + NL + "System.InvalidOperationException: boom|",
                "(FATAL ERROR) fatal|", "(Info) 1+2|", "entry|", "part", "(Info) more", "text|", NL + "|" }
                .Concat(Enumerable.Range(0, 200).Select(i => i + "|")).ToArray();
            Assert.Equal(expected, first.Got);
            Assert.Equal(expected, second.Got);
            Assert.Empty(removed.Got);
            Assert.True(first.Disposed && second.Disposed && !removed.Disposed);
        }

        [Fact]
        public void ConsoleLogOutputWritesWithOrWithoutLineBreak()
        {
            TextWriter original = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            try
            {
                ConsoleLogOutput console = new ConsoleLogOutput();
                console.Append(new Information("a"));
                console.Append("b");
                console.AppendLine(new Warning("c", null));
                console.AppendLine("d");
                console.Dispose();
            }
            finally
            {
                Console.SetOut(original);
            }
            Assert.Equal("(Info) ab(Warning) c" + NL + "d" + NL, captured.ToString());
        }

        [Fact]
        public void FileLogOutputWritesDailyFileInGivenFolder()
        {
            Logger logger = Logger.CreateLogger();
            logger.AddLogOutput(new FileLogOutput(Path.Combine(dir, "logs")));
            logger.Information("started");
            logger.Error("failed", new Exception("boom"));
            // Logger.Dispose waits for its queue, then FileLogOutput.Dispose waits for its own and closes the file.
            logger.Dispose();
            string[] lines = File.ReadAllLines(Path.Combine(dir, "logs", "LOG" + DateTime.Now.ToString("yyyyMMdd") + ".txt"));
            Assert.Equal(new[] { "[S] (Info) started", "[S] (Error) failed", "System.Exception: boom" }, lines.Select(l => Unstamp(l).Trim()));

            // A file that cannot be opened yet (a folder stands in its way): the worker says so, keeps the entry and
            // writes it once the file can be opened.
            string blocked = Directory.CreateDirectory(Path.Combine(dir, "blocked.log")).FullName;
            TextWriter original = Console.Out;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            FileLogOutput file = new FileLogOutput(dir, "blocked.log");
            try
            {
                Assert.True(WorkerRunsInBackground(file));
                file.AppendLine("kept");
                Assert.True(SpinWait.SpinUntil(() => { lock (Console.Out) return captured.ToString().Contains("Could not open log file"); }, 5000));
                Directory.Delete(blocked);
                file.Dispose();
            }
            finally
            {
                Console.SetOut(original);
            }
            Assert.Equal("[S] kept" + NL, Unstamp(File.ReadAllText(blocked)));
        }

        [Theory]
        [InlineData(true, "[S]   goon")]
        [InlineData(false, "[S]   go  on ")]
        public void FileLogOutputStampsOnlyNewLinesIndentsWrapsKeepsBlankLinesAndTrims(bool trim, string firstLine)
        {
            FileLogOutput file = new FileLogOutput(dir + "/", "named.log");
            file.TrimEntries = trim;
            // Trimming covers the stamped text as a whole, so a message's leading spaces stay after the stamp.
            file.Append(new Text("  go "));
            // A continued line carries only the bare message: no stamp, prefix or exception.
            file.AppendLine(new Warning(" on ", new Exception("hidden")));
            file.AppendLine(new BlankLine());
            file.AppendLine(new Information("a\r\nb"));
            file.Dispose();
            string indent = new string(' ', "[2024/01/31 09:05:07.042] (Info) ".Length);
            string expected = firstLine + NL + NL + "[S] (Info) a\r\n" + indent + "b" + NL;
            Assert.Equal(expected, Unstamp(File.ReadAllText(Path.Combine(dir, "named.log"))));
        }

        [Fact]
        public void ListLogOutputKeepsCapacityJoinsAndHandsBackTheLog()
        {
            Logger logger = Logger.CreateLogger();
            ListLogOutput list = new ListLogOutput(2);
            logger.AddLogOutput(list);
            logger.Information("one");
            logger.Warning("two");
            logger.Append(" more");
            logger.AppendLine("three");
            Assert.True(SpinWait.SpinUntil(() => Texts(list).LastOrDefault() == "three", 5000));
            Assert.Equal(new[] { "(Warning) two more", "three" }, Texts(list));
            Assert.Equal(2, list.GetLog().Length);
            Assert.Empty(list.GetLog(false));
            logger.Dispose();

            // A capacity of zero keeps just the last line.
            ListLogOutput last = new ListLogOutput(0);
            last.AppendLine("a");
            last.AppendLine("b");
            last.AppendLine("c");
            Assert.Equal(new[] { "c" }, Texts(last));
        }

        [Fact]
        public void ListLogOutputJoinsOnlyTextAndTrimsToCapacityOnlyOnLines()
        {
            ListLogOutput list = new ListLogOutput(2);
            list.Append("lone");
            list.AppendLine(new BlankLine());
            list.Append("after");
            list.Append(" blank");
            // Partial entries that cannot be joined are kept as items beyond Capacity.
            Assert.Equal(new[] { "lone", NL, "after blank" }, Texts(list));
            list.AppendLine("last");
            Assert.Equal(new[] { "after blank", "last" }, Texts(list));
        }
    }
}
