using System;

namespace Autodesk.Extensions
{
    /// <summary> Argument checks used by the REST clients before a request is built. </summary>
    public static class Check
    {
        public static void IsNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        public static void IsNotNullOrWhitespace(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException(name + " must not be empty", name);
            }
        }
    }
}
