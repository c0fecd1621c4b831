/*
 * Destinations that log entries are handed to. The base class has no-op entry methods and string
 * overloads that wrap text in Text entries. The console destination writes straight away under a
 * lock. The file destination queues entries and writes them on its own background thread, and the
 * in-memory destination keeps a bounded list. Each destination takes Append for text that
 * continues the current line and AppendLine for text that ends it. The file destination keeps its
 * own queue and a flag for whether the last write ended a line.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;

namespace MeldeTo.Logging
{
    public abstract class LogOutput : IDisposable
    {
        /// <summary>
        /// Shared lock object for subclasses; the console output serialises its writes on it.
        /// </summary>
        protected object locker = new object();

        protected LogOutput()
        {

        }
        /// <summary>
        /// The default does nothing, so a subclass that overrides neither entry method discards
        /// everything it is given.
        /// </summary>
        public virtual void Append(LogEntry entry)
        {

        }

        public virtual void AppendLine(LogEntry entry)
        {

        }

        /// <summary>
        /// Both string overloads wrap the text in a Text entry and go through the virtual entry
        /// methods, so subclasses only need to override those.
        /// </summary>
        public void Append(string message)
        {
            Append(new Text(message));
        }

        public void AppendLine(string message)
        {
            AppendLine(new Text(message));
        }

        public virtual void Dispose()
        {

        }
    }

    public class ConsoleLogOutput : LogOutput
    {
        public override void Append(LogEntry entry)
        {
            AppendToLog(entry, false);
        }

        public override void AppendLine(LogEntry entry)
        {
            AppendToLog(entry, true);
        }

        protected void AppendToLog(LogEntry entry, bool appendNewLine)
        {
            lock (locker)
            {
                // Null entries are skipped without output.
                if (entry != null)
                {
                    if (appendNewLine)
                    {
                        Console.WriteLine(entry.ToString());
                    }
                    else
                    {
                        Console.Write(entry.ToString());
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Hands on what is still buffered; the console's other output stays as it is.
            Console.Out.Flush();
        }
    }

    /// <summary>
    /// Callers only enqueue. A background thread takes each entry, formats it with a timestamp and
    /// a line-continuation rule, and appends it as UTF-8 to the log file, opening and closing the
    /// file around the writes.
    /// </summary>
    public class FileLogOutput : LogOutput
    {
        protected object fileStreamLock = new object();

        /// <summary>
        /// True between a successful open and the next close; both happen under fileStreamLock.
        /// </summary>
        protected bool isOpen;
        protected FileStream fileStream;
        protected DateTime creationDate;

        protected string directory;
        protected string filename;
        protected bool customFilename;
        /// <summary>
        /// Tells whether the last written entry ended its line. A new line starts with a timestamp,
        /// while text added to an unfinished line is written bare. It starts as true.
        /// </summary>
        protected bool lastEntryWasNewLine;
        /// <summary>
        /// Set by Dispose to end the worker loop after its current pass.
        /// </summary>
        protected bool abort;
        protected Thread workerThread;
        /// <summary>
        /// Pending entries, oldest first; the producers and the worker both lock on the list
        /// itself.
        /// </summary>
        protected List<LoggerWorkListItem> worklist;

        /// <summary>
        /// With no custom file name this is only the directory, because the default daily names are
        /// built when the file is opened.
        /// </summary>
        public string Path
        {
            get
            {
                return System.IO.Path.Combine(directory, filename);
            }
        }

        public bool TrimEntries
        {
            get;
            set;
        }

        public FileLogOutput(string directory)
            : this(directory, string.Empty)
        {

        }

        /// <summary>
        /// An empty filename selects daily file names; any other value is used as a fixed file name
        /// inside the directory. The worker thread starts at once.
        /// </summary>
        public FileLogOutput(string directory, string filename)
        {
            isOpen = false;
            // The directory is normalised to a single trailing separator so file names can be
            // appended to it.
            this.directory = directory.TrimEnd(new char[] { '\\', '/' }) + System.IO.Path.DirectorySeparatorChar;
            this.filename = filename;
            if (filename != string.Empty)
            {
                customFilename = true;
            }
            else
            {
                customFilename = false;
            }
            // A failure to create the directory propagates from the constructor before the worker
            // is started.
            if (!Directory.Exists(this.directory))
            {
                Directory.CreateDirectory(this.directory);
            }
            lastEntryWasNewLine = true;
            // Trimming is on by default; the worker shows what it removes.
            TrimEntries = true;
            abort = false;
            worklist = new List<LoggerWorkListItem>();
            workerThread = new Thread(new ThreadStart(DoLog));
            // A background thread, so a file output that is never disposed does not keep the
            // process alive.
            workerThread.IsBackground = true;
            workerThread.Start();
        }

        /// <summary>
        /// Polls every millisecond for up to five seconds while the worker empties the queue. It
        /// then drops whatever remains, sets abort and closes the file.
        /// </summary>
        public override void Dispose()
        {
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
            abort = true;
            CloseFileStream();
        }

        public override void Append(LogEntry entry)
        {
            AppendToWorkList(entry, false);
        }

        public override void AppendLine(LogEntry entry)
        {
            AppendToWorkList(entry, true);
        }

        /// <summary>
        /// Only enqueues under the worklist lock, so callers never touch the file. The worker holds
        /// the same lock while it writes, so a caller may wait for one write to finish.
        /// </summary>
        protected void AppendToWorkList(LogEntry entry, bool appendNewLine)
        {
            lock (worklist)
            {
                LoggerWorkListItem item = new LoggerWorkListItem();
                item.LogEntry = entry;
                item.AppendNewLine = appendNewLine;
                worklist.Add(item);
            }
        }

        #region Filestream

        /// <summary>
        /// Closes any open stream first, so each call starts with a fresh handle. A custom name is
        /// used as given. Otherwise the name is LOG, the current date as yyyyMMdd and .txt, so
        /// entries written on a new day go to a new file. FileMode.Append creates the file if it is
        /// missing and writes at its end. Failures are rethrown as LoggerException carrying only
        /// the original message.
        /// </summary>
        protected void OpenFileStream()
        {
            try
            {
                lock (fileStreamLock)
                {
                    if (fileStream != null && isOpen)
                    {
                        CloseFileStream();
                    }
                    creationDate = DateTime.Today;
                    if (customFilename)
                    {
                        fileStream = new FileStream(System.IO.Path.Combine(directory, filename), FileMode.Append);
                    }
                    else
                    {
                        fileStream = new FileStream(System.IO.Path.Combine(directory, "LOG" + DateTime.Now.ToString("yyyyMMdd") + ".txt"), FileMode.Append);
                    }
                    isOpen = true;
                }
            }
            catch (Exception ex)
            {
                throw new LoggerException(string.Format("Could not open log file ({0})", ex.Message));
            }
        }

        /// <summary>
        /// Does nothing when no stream is open, so it can be called again after a close; the
        /// worker's finally block and Dispose both call it.
        /// </summary>
        protected void CloseFileStream()
        {
            try
            {
                lock (fileStreamLock)
                {
                    if (isOpen)
                    {
                        fileStream.Close();
                        isOpen = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new LoggerException(string.Format("Could not close log file ({0})", ex.Message));
            }
        }

        /// <summary>
        /// Builds the line timestamp in brackets followed by a space: the year, two-digit month,
        /// day, hour, minute and second, and three-digit milliseconds. With a four-digit year the
        /// result is 26 characters, and that length sets the width of the continuation indent in
        /// the worker.
        /// </summary>
        protected string GetPrefix(DateTime dt)
        {
            return string.Format("[{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}.{6:000}] ", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
        }

        /// <summary>
        /// Worker loop. On each pass it writes the queued entries oldest first, then closes the
        /// file and sleeps a millisecond, until abort is set. An exception outside the per-entry
        /// handler ends the pass, and one that escapes the outer loop ends the thread.
        /// </summary>
        protected void DoLog()
        {
            try
            {
                while (!abort)
                {
                    try
                    {
                        // The count is read outside the lock and checked again inside it before an
                        // item is taken. OpenFileStream runs once per entry, so the file is closed
                        // and reopened for each one.
                        while (worklist.Count > 0)
                        {
                            // Only open the filestream when entries are ready to be written
                            OpenFileStream();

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
                                    try
                                    {
                                        entry = item.LogEntry;
                                        if (entry != null)
                                        {
                                            DateTime dtStamp = DateTime.Now;
                                            string data = string.Empty;
                                            // Blank lines are written as a raw newline with no
                                            // timestamp and no trimming, and they do not change
                                            // lastEntryWasNewLine.
                                            if (entry is BlankLine)
                                            {
                                                data = entry.ToString();
                                            }
                                            else
                                            {
                                                // At the start of a line the entry gets a timestamp,
                                                // and each CRLF inside its text is followed by
                                                // enough spaces to align the continuation lines with
                                                // the text. For a Warning, GetPrefix is 26
                                                // characters and the label (Warning) with its space
                                                // is 10, so the padded width is 38 and each break
                                                // gets 36 spaces.
                                                if (lastEntryWasNewLine)
                                                {
                                                    string indent = "\r\n".PadRight(GetPrefix(dtStamp).Length + 2 + entry.Prefix.Length);
                                                    data = GetPrefix(dtStamp) + entry.ToString().Replace("\r\n", indent);
                                                }
                                                else if (entry is TextualLogEntry)
                                                {
                                                    data = ((TextualLogEntry)entry).Message;
                                                }
                                                // Trimming removes the whitespace around each piece,
                                                // so appended fragments are joined without their
                                                // edge spaces: Append of "foo " and then "bar"
                                                // writes foobar.
                                                if (TrimEntries)
                                                {
                                                    data = data.Trim();
                                                    data = data.Trim(new char[] { '\r', '\n' });
                                                }
                                                if (item.AppendNewLine)
                                                {
                                                    data += Environment.NewLine;
                                                }
                                                // Only non-blank entries update this flag.
                                                lastEntryWasNewLine = item.AppendNewLine;
                                            }
                                            // Written as UTF-8 without a byte order mark.
                                            byte[] byteData = new UTF8Encoding(false).GetBytes(data);
                                            fileStream.Write(byteData, 0, byteData.Length);
                                        }
                                        // Remove matches the struct by its field values, and the
                                        // first match is the item just read at index 0.
                                        worklist.Remove(item);
                                    }
                                    catch (Exception ex)
                                    {
                                        // An entry that cannot be written is dropped, so it does not
                                        // hold back the ones after it.
                                        Console.WriteLine("MeldeTo: " + ex.Message);
                                        worklist.Remove(item);
                                    }
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The file could not be opened; the entries stay queued and a pass a
                        // second later tries again.
                        Console.WriteLine("MeldeTo: " + ex.Message);
                        Thread.Sleep(1000);
                    }
                    finally
                    {
                        CloseFileStream();
                    }
                    Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("MeldeTo: " + ex.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Keeps entries in memory, in order, for later retrieval, with a cap applied when lines are
    /// completed.
    /// </summary>
    public class ListLogOutput : LogOutput
    {
        /// <summary>
        /// The cap is checked only when AppendLine adds an entry, so Append can grow the list past
        /// it. A changed value takes effect at the next AppendLine.
        /// </summary>
        public int Capacity
        {
            get;
            set;
        }

        protected List<LogEntry> items;

        public ListLogOutput()
            : this(1000)
        {

        }

        /// <summary>
        /// The capacity is also the list's initial allocation, so a negative value makes the List
        /// constructor throw.
        /// </summary>
        public ListLogOutput(int capacity)
        {
            Capacity = capacity;
            items = new List<LogEntry>(capacity);
        }

        public override void Append(LogEntry entry)
        {
            AppendToLog(entry, false);
        }

        public override void AppendLine(LogEntry entry)
        {
            AppendToLog(entry, true);
        }

        protected void AppendToLog(LogEntry entry, bool appendNewLine)
        {
            lock (items)
            {
                if (appendNewLine)
                {
                    // Drops the oldest entries until there is room for one more: with Capacity 3
                    // and three entries, index 0 is removed and the count stays at 3. With
                    // Capacity 0 or below the list is emptied and the new entry is still added,
                    // which leaves one entry.
                    while (items.Count > 0 && items.Count >= Capacity)
                    {
                        items.RemoveAt(0);
                    }
                    items.Add(entry);
                }
                else
                {
                    // Append joins text onto the last stored textual entry, even one added by
                    // AppendLine, by changing the Message of that stored object. AppendLine of a
                    // followed by Append of b leaves one entry with the message ab. In any other
                    // case the entry is added with no capacity check.
                    if (items.Count > 0 && items[items.Count - 1] is TextualLogEntry && entry is TextualLogEntry)
                    {
                        ((TextualLogEntry)items[items.Count - 1]).Message += ((TextualLogEntry)entry).Message;
                    }
                    else
                    {
                        items.Add(entry);
                    }
                }
            }
        }

        /// <summary>
        /// Reading clears the list by default.
        /// </summary>
        public LogEntry[] GetLog()
        {
            return GetLog(true);
        }

        /// <summary>
        /// Copies the entries into a new array under the lock and, if asked, clears the list in the
        /// same step, so no entry is returned twice. The array holds the same entry objects, not
        /// copies.
        /// </summary>
        public LogEntry[] GetLog(bool clear)
        {
            lock (items)
            {
                LogEntry[] log = new LogEntry[items.Count];
                items.CopyTo(log, 0);
                if (clear)
                {
                    items.Clear();
                }
                return log;
            }
        }

        /// <summary>
        /// Drops all stored entries; the base Dispose does nothing.
        /// </summary>
        public override void Dispose()
        {
            items.Clear();
            base.Dispose();
        }
    }
}
