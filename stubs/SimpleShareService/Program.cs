// Stand-in for the cloud share service: runs ShareServer until Enter is pressed.
// Usage: SimpleShareService.exe <base address, e.g. http://localhost:8123/> <data folder>
using System;

namespace SimpleShareService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: SimpleShareService <base address> <data folder>");
                return 1;
            }
            using (new ShareServer(args[0], args[1]))
            {
                Console.WriteLine("Share service listening on " + args[0] + "; Enter stops it.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
