/*
 * Rebuilds the System.AddIn pipeline store for a root directory, then updates the add-in store for
 * each further directory named on the command line. The root is the first argument, or else the
 * parent of the executable's folder. Relative paths are resolved against that folder by
 * ConvertToAbsolute. Warnings from each AddInStore call print in yellow through LogWarning, and
 * exceptions print in red. A failed update is reported and the loop continues, while any other
 * exception exits with code 1.
 */
using System;
using System.AddIn.Hosting;
using System.IO;
using System.Linq;
using JALVIREX.Common.Utils;

namespace JALVIREX.Tools.PipelineBuilder
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                var currentDirectory = PathExtension.GetExecutingAssemblyDirectory();
                // For example, an executable in C:\app\bin gives C:\app\ as the default root.
                var addinDirectory = ConvertToAbsolute(currentDirectory, @"..\");
                if (args.Length > 0)
                {
                    addinDirectory = ConvertToAbsolute(currentDirectory,args[0]);
                }

                LogWarning(AddInStore.Rebuild(addinDirectory), "AddInStore.Rebuild");
                if (args.Length > 1)
                {
                    // The loop starts at 1 because args[0] is the pipeline root.
                    for (var i = 1; i < args.Length; i++)
                    {
                        // Each update has its own try, so one bad directory does not stop the
                        // rest.
                        try
                        {
                            LogWarning(AddInStore.UpdateAddIns(ConvertToAbsolute(currentDirectory, args[i])), "AddInStore.UpdateAddIns");
                        }
                        catch (Exception e)
                        {
                            Console.ForegroundColor = ConsoleColor.Red;
                            Console.WriteLine(e);
                            Console.ForegroundColor = ConsoleColor.Gray;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine(e);
                Console.ForegroundColor = ConsoleColor.Gray;
                Environment.Exit(1);
            }
        }

        private static void LogWarning(string[] warnings, string source)
        {
            // A null or empty warning array prints nothing, not even the header.
            if (warnings == null || !warnings.Any())
            {
                return;
            }

            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(@"Warnings received from {0}", source);
            foreach (var warning in warnings)
            {
                Console.WriteLine(@"========================");
                Console.WriteLine(warning);
                Console.WriteLine(@"========================");
                Console.WriteLine();
            }
            Console.ForegroundColor = ConsoleColor.Gray;
        }

        private static string ConvertToAbsolute(string directory, string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                // A blank path returns an empty string, and callers pass it on unchanged.
                return string.Empty;
            }
            var resultPath = path;
            // A path that differs, ignoring case, from its own full form is treated as relative.
            // It is then combined with the directory, so "..\" against C:\app\bin gives C:\app\.
            if (!path.Equals(Path.GetFullPath(path), StringComparison.InvariantCultureIgnoreCase))
            {
                resultPath = Path.GetFullPath(Path.Combine(Path.GetFullPath(directory), path));
            }
            return resultPath;
        }
    }
}
