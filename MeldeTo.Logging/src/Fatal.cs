/*
 * A warning-style entry that carries the same message and exception text, labelled with the prefix
 * FATAL ERROR.
 */
using System;

namespace MeldeTo.Logging
{
    public class Fatal : Warning
    {
        const string DEFAULT_PREFIX = "FATAL ERROR";
        public Fatal(string message, Exception exception)
            : base(message, exception)
        {
            this.Prefix = DEFAULT_PREFIX;
        }
    }
}
