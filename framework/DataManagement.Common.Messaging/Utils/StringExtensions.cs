/*
 * Lets string.IsNullOrWhiteSpace be called on a string instance, null included.
 */
namespace DataManagement.Common.Messaging.Utils
{
    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}
