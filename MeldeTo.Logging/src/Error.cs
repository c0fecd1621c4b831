/*
 * A warning-style entry that carries the same message and exception text, labelled with the prefix
 * Error.
 */
using System;

namespace MeldeTo.Logging
{
    public class Error : Warning
    {
        const string DEFAULT_PREFIX = "Error";
        public Error(string message, Exception exception)
            : base(message, exception)
        {
            this.Prefix = DEFAULT_PREFIX;
        }
    }
}
