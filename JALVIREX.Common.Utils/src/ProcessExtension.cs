/*
 * Starts the given path after resolving it against this assembly's folder; http and https
 * addresses and absolute paths pass through unchanged.
 */
namespace JALVIREX.Common.Utils
{
    public class ProcessExtension
    {
        public static void ProcessStart(string path)
        {
            System.Diagnostics.Process.Start(PathExtension.GetAbsolutePath(PathExtension.GetExecutingAssemblyLocation(),
                                                                            path));
        }
    }
}
