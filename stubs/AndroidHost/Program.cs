// Stand-in for the phone: starts the app through Host and feeds it the events read from standard input.
using System;

namespace AndroidHost
{
    /// <summary>Starts the app on the phone stand-in, then passes each line of standard input to it as an event until quit or end of input.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = Host.Launch(args, Console.WriteLine);
            string line;
            while (host.IsRunning && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length > 0)
                    host.Send(line);
                if (line == "quit")
                    break;
            }
            host.Quit();
            return 0;
        }
    }
}
