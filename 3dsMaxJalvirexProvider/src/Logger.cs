/*
 * Log accepts a message and discards it, so logging calls produce no output.
 */
namespace _3dsMaxJalvirexProvider
{
    public class Logger
    {
        public static void Log(string s)
        {
        }
    }
}
