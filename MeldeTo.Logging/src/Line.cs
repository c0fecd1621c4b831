/*
 * Two entries that have no text: one renders as a platform newline, the other as a row of dashes,
 * 80 long by default.
 */
using System;

namespace MeldeTo.Logging
{
    public class BlankLine : LogEntry
    {
        public override string ToString()
        {
            return Environment.NewLine;
        }
    }

    public class HorizontalLine : LogEntry
    {
        private const int DEFAULT_LENGTH = 80;

        public override string ToString()
        {
            return ToString(DEFAULT_LENGTH);
        }

        public string ToString(int length)
        {
            // PadRight throws on a negative length, and a length of zero gives an empty string.
            return string.Empty.PadRight(length, '-');
        }
    }
}
