// Stand-in for the online updater that the plug-in starts beside itself: it records the
// arguments it was given (one line appended to updater.log beside it) and exits.
using System;
using System.IO;

namespace Updater
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updater.log");
            File.AppendAllText(log, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + string.Join(" ", args) + Environment.NewLine);
            return 0;
        }
    }
}
