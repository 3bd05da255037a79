// Stand-in for the native helper library Common.ManagedUtils: the exception its file readers raise
// when a file can't be read for security reasons (a protected or encrypted drawing).
namespace Common.ManagedUtils
{
    public class SecurityException : System.Exception
    {
        public SecurityException(string message)
            : base(message)
        {
        }
    }
}
