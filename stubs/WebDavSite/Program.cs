// Stand-in for the collaboration site: serves a local folder over WebDAV until Enter is pressed.
// Usage: WebDavSite.exe <base address, e.g. http://localhost:8124/sites/> <folder> [user password]
using System;

namespace WebDavSite
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: WebDavSite <base address> <folder> [user password]");
                return 1;
            }
            using (new WebDavServer(args[0], args[1], args.Length > 3 ? args[2] : null, args.Length > 3 ? args[3] : null))
            {
                Console.WriteLine("WebDAV site listening on " + args[0] + "; Enter stops it.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
