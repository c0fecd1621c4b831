/*
 * A labelled entry with an optional exception. It renders as (Warning) and the message, followed
 * on a new line by the exception's own text when one is set; Error and Fatal reuse this rendering.
 */
using System;

namespace MeldeTo.Logging
{
    public class Warning : ExceptionLogEntry
    {
        const string DEFAULT_PREFIX = "Warning";
        public Warning(string message, Exception exception)
            : base(message, exception)
        {
            this.Prefix = DEFAULT_PREFIX;
        }

        public override string ToString()
        {
            string output = Prefix + Message;
            if (Exception != null)
                output += Environment.NewLine + Exception.ToString();
            return output;
        }
    }
}
