/*
 * Base types for log entries. Every entry records its creation time and an optional label that is
 * rendered through a format string. Textual entries add a mutable message, and exception entries
 * add an exception to that. Concrete entries set the label in their constructors and choose their
 * own rendering in ToString.
 */
using System;

namespace MeldeTo.Logging
{
    public abstract class LogEntry
    {
        private const string DEFAULT_PREFIX_FORMAT = "({0}) ";

        private string prefix = string.Empty;
        private string prefixFormat = DEFAULT_PREFIX_FORMAT;

        public string Prefix
        {
            get
            {
                // Only a non-empty label is formatted. With the default format the label Error
                // becomes (Error) followed by a space, while an empty label yields an empty string
                // with no brackets.
                if (prefix != string.Empty)
                    return string.Format(prefixFormat, prefix);
                else
                    return string.Empty;
            }
            set
            {
                this.prefix = value;
            }
        }

        public DateTime Stamp
        {
            get;
            set;
        }

        public string PrefixFormat
        {
            get
            {
                return prefixFormat;
            }
            set
            {
                prefixFormat = value;
            }
        }

        public override string ToString()
        {
            // Returns the object default, which is the type name; each of the shown concrete entry
            // types overrides it.
            return base.ToString();
        }

        public LogEntry()
        {
            // The file output stamps its lines with the time they are written, not with this
            // value.
            this.Stamp = DateTime.Now;
        }
    }

    public abstract class TextualLogEntry : LogEntry
    {
        private string message = string.Empty;

        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }

        public TextualLogEntry(string message)
        {
            this.message = message;
        }
    }

    public abstract class ExceptionLogEntry : TextualLogEntry
    {
        private Exception exception;

        public Exception Exception
        {
            get
            {
                return exception;
            }
            set
            {
                exception = value;
            }
        }

        public ExceptionLogEntry(string message, Exception exception)
            : base(message)
        {
            Exception = exception;
        }
    }
}
