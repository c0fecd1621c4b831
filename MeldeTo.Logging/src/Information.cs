/*
 * A plain entry that renders as its formatted prefix followed by the message, with no exception
 * text, so the message Started prints as (Info) Started.
 */
namespace MeldeTo.Logging
{
    public class Information : TextualLogEntry
    {
        const string DEFAULT_PREFIX = "Info";
        public Information(string message)
            : base(message)
        {
            this.Prefix = DEFAULT_PREFIX;
        }

        public override string ToString()
        {
            return Prefix + Message;
        }
    }
}
