/*
 * The basic textual entry, which renders as its bare message with no label and no exception text.
 */
namespace MeldeTo.Logging
{
    public class Text : TextualLogEntry
    {
        public Text(string message)
            : base(message)
        {

        }

        public override string ToString()
        {
            return Message;
        }
    }
}
