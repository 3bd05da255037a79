// Stand-in for the Windows COM registration tool (regsvr32.exe), which cannot run here.
// It registers nothing: it appends the arguments it was given, one call a line, to the file
// named by the REGSVR32_LOG environment variable (regsvr32.log in the working folder if unset).
using System;
using System.IO;

namespace Regsvr32
{
    static class Program
    {
        static int Main(string[] args)
        {
            string log = Environment.GetEnvironmentVariable("REGSVR32_LOG");
            if (string.IsNullOrEmpty(log))
                log = "regsvr32.log";
            File.AppendAllText(log, string.Join(" ", args) + Environment.NewLine);
            return 0;
        }
    }
}
