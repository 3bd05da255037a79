/*
 * Attaches the debugger of a running Visual Studio instance to given process ids, either grouped
 * by solution or through the first instance found. The dictionary overload lists running instances
 * and then, for each solution key, asks VisualStudioAttacher for the instance with that solution
 * loaded and passes it that solution's ids. The list overload uses the first instance from
 * GetVisualStudioProcesses. Both overloads return false when no instance is running.
 */
using System;
using System.Collections.Generic;

namespace AutoAttach
{
    public static class ProcessExtender
    {
        public static bool AttachDebugger(Dictionary<string, List<int>> solAndAddinProcIds) 
        {

            Console.Write("    Get all visual studio instances=");
            var vsProcesses = VisualStudioAttach.VisualStudioAttacher.GetVisualStudioProcesses();
            if (vsProcesses.Length < 1) { Console.WriteLine("0"); return false; }
            Console.WriteLine(vsProcesses.Length);

            // Starts true and turns false only when an attach call fails. A solution with no
            // matching instance is skipped and leaves the result unchanged.
            var returnStatus = true;
            foreach (var solvs in solAndAddinProcIds.Keys)
            {
                var processIds = solAndAddinProcIds[solvs];

                var visualStudioAttacher = VisualStudioAttach.VisualStudioAttacher.FindMatchingVisualStudioAttacher(solvs);
                if (visualStudioAttacher == null)
                {
                    Console.WriteLine("    Failed to find Visual Studio instance with loaded solution of " + solvs);
                    continue;
                }
                Console.WriteLine("    Visual Studio instance with loaded solution of " + solvs + " found");
                if (!visualStudioAttacher.AttachDebugger(processIds))
                {
                    returnStatus = false;
                }
            }

            return returnStatus;
        }

        public static bool AttachDebugger(IEnumerable<int> processIds)
        {
            var vsProcesses = VisualStudioAttach.VisualStudioAttacher.GetVisualStudioProcesses();
            var count = vsProcesses.Length;
            if (count < 1)
            {
                Console.WriteLine("No Visual Studio processes found.  Start Visual Studio and try again.");
                return false;
            }
            // With several instances running, index 0 of the returned array is used, and only its
            // Id is reported.
            var process = vsProcesses[0];
            if (count > 1)
            {
                Console.WriteLine(string.Format("There {0} Visual Studios running.  Attaching to Visual Studio with process Id {1}.", count, process.Id));
            }
            try
            {
                // An attacher exception becomes a plain false, while other exceptions pass to the
                // caller.
                return new VisualStudioAttach.VisualStudioAttacher(process).AttachDebugger(processIds);
            }
            catch (VisualStudioAttach.VisualStudioAttacher.VisualStudioAttacherException)
            {
                return false;
            }
        }
    }
}
