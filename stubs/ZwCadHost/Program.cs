// Stand-in host program for the CAD program: loads the plug-in named on the command line,
// opens a drawing (or a new one) and reads commands from the console. See ZwCad/Application.cs.
using System;

namespace ZwCadHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            return ZwSoft.ZwCAD.ApplicationServices.Host.Run(args);
        }
    }
}
