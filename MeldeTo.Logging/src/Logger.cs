/*
 * Separates callers from destinations. Each logging call becomes an item on a queue, and a
 * background worker per instance takes the items oldest first and hands each one to every
 * registered output while holding the queue lock. Instance returns one shared logger created on
 * first use, while CreateLogger makes independent loggers, each with its own queue and thread.
 * Output registration uses the same lock, so it never overlaps a delivery. Dispose waits up to
 * five seconds for the queue to empty, stops and joins the worker, and then disposes every
 * registered output.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MeldeTo.Logging
{
    public class Logger : IDisposable
    {
        #region Singleton
        private Logger()
        {
            outputs = new List<LogOutput>();
            worklist = new List<LoggerWorkListItem>();
            // Each instance starts its own worker thread, which keeps polling until Dispose sets
            // abort; as a background thread it does not keep the process alive.
            workerThread = new Thread(new ThreadStart(DoLog));
            workerThread.IsBackground = true;
            workerThread.Start();
        }

        private static Logger instance = null;
        private static readonly object padlock = new object();

        /// <summary>
        /// Creation and every read take padlock, so concurrent first calls still build only one
        /// instance.
        /// </summary>
        public static Logger Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new Logger();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Each call starts another worker thread, which runs until that logger is disposed.
        /// </summary>
        public static Logger CreateLogger()
        {
            return new Logger();
        }
        #endregion

        #region Properties

        List<LogOutput> outputs;
        bool abort = false;
        Thread workerThread;

        public const string Indent = "    ";

        #endregion

        #region Methods

        public void AddLogOutput(LogOutput output)
        {
            // Changed under the worklist lock, under which the worker enumerates it.
            lock (worklist)
            {
                outputs.Add(output);
            }
        }

        public void RemoveLogOutput(LogOutput output)
        {
            lock (worklist)
            {
                outputs.Remove(output);
            }
        }
        #endregion

        #region Logging

        /// <summary>
        /// Log completes the line, and the Information, Warning, Error, Fatal and AddFormat helpers
        /// all go through it.
        /// </summary>
        public void Log(LogEntry entry)
        {
            AppendLine(entry);
        }

        public void Append(LogEntry entry)
        {
            AppendToLog(entry, false);
        }

        public void Append(string message)
        {
            Append(new Text(message));
        }

        public void AppendLine(LogEntry entry)
        {
            AppendToLog(entry, true);
        }

        public void AppendLine(string message)
        {
            AppendLine(new Text(message));
        }

        List<LoggerWorkListItem> worklist;

        /// <summary>
        /// Only enqueues, so callers return without waiting on the outputs; DoLog delivers the
        /// entry later.
        /// </summary>
        protected void AppendToLog(LogEntry entry, bool appendNewLine)
        {
            lock (worklist)
            {
                LoggerWorkListItem item = new LoggerWorkListItem();
                item.LogEntry = entry;
                item.AppendNewLine = appendNewLine;
                worklist.Add(item);
            }
        }

        public void Information(string message)
        {
            Log(new Information(message));
        }

        /// <summary>
        /// The exception is optional here but required by Error and Fatal. A null exception just
        /// leaves out the exception text.
        /// </summary>
        public void Warning(string message, Exception exception = null)
        {
            Log(new Warning(message, exception));
        }

        public void Error(string message, Exception exception)
        {
            Log(new Error(message, exception));
        }

        public void Fatal(string message, Exception exception)
        {
            Log(new Fatal(message, exception));
        }

        /// <summary>
        /// The message is formatted on the caller's thread, so a bad format string throws here and
        /// not in the worker.
        /// </summary>
        public void AddFormat(string message, params object[] arguments)
        {
            Log(new Information(string.Format(message, arguments)));
        }
        #endregion

        #region Worker

        /// <summary>
        /// Worker loop started by the constructor. Each pass delivers the queued items in order and
        /// then sleeps a millisecond, until Dispose sets abort. The whole delivery of an item, to
        /// every output in registration order, happens under the queue lock, so callers that
        /// enqueue wait while a synchronous output such as the console writes. A null entry is
        /// passed on as it is.
        /// </summary>
        public void DoLog()
        {
            try
            {
                while (!abort)
                {
                    while (worklist.Count > 0)
                    {
                        LogEntry entry = null;
                        lock (worklist)
                        {
                            if (worklist.Count == 0)
                            {
                                break;
                            }
                            LoggerWorkListItem item = worklist[0];
                            if (worklist.Count > 0)
                            {
                                entry = item.LogEntry;
                            }
                            foreach (LogOutput output in outputs)
                            {
                                // An output that throws misses this entry; the others still get
                                // it, and the item leaves the queue either way.
                                try
                                {
                                    if (item.AppendNewLine)
                                    {
                                        output.AppendLine(entry);
                                    }
                                    else
                                    {
                                        output.Append(entry);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Exception while logging! Message: " + ex.Message);
                                }
                            }
                            // An item leaves the queue only after every output has had its turn;
                            // Remove matches by field values and finds index 0 first.
                            worklist.Remove(item);
                        }
                    }
                    Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exceptoin while logging! Message: " + ex.Message);
            }
        }
        #endregion

        #region Dispose

        public void Dispose()
        {
            // Polls every millisecond for up to five seconds while the worker drains the queue,
            // then discards anything that is left.
            DateTime timeWaitTimeout = DateTime.Now;
            while (worklist.Count > 0 && DateTime.Now.Subtract(timeWaitTimeout).TotalSeconds < 5)
            {
                Thread.Sleep(1);
            }
            if (worklist.Count > 0)
            {
                lock (worklist)
                {
                    worklist.Clear();
                }
                Thread.Sleep(1);
            }
            // Stops the worker loop and waits for it; outputs are then disposed on the calling
            // thread.
            abort = true;
            workerThread.Join();
            foreach (LogOutput output in outputs)
            {
                output.Dispose();
            }
        }
        #endregion
    }

    /// <summary>
    /// Thrown by the file output when its log file cannot be opened or closed.
    /// </summary>
    public class LoggerException : Exception
    {
        public LoggerException(string message)
            : base(message)
        {

        }
        public LoggerException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

    }

    /// <summary>
    /// A queued entry together with a flag for whether it ends the line. Being a struct, it is
    /// stored by value, and two items with the same entry and flag compare equal.
    /// </summary>
    public struct LoggerWorkListItem
    {
        public LogEntry LogEntry
        {
            get;
            set;
        }

        public bool AppendNewLine
        {
            get;
            set;
        }
    }
}
