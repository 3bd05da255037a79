    /*
     * Adds a string extension that replaces every occurrence of a pattern regardless of case. It
     * finds matches in upper-cased copies and copies the original characters into a buffer sized
     * in advance.
     */
    using System;

    namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
    {
        public static class StringExtensions
        {
            public static string ReplaceCaseInsensitive(this string original, string pattern, string replacement)
            {
                int count = 0, position0 = 0, position1 = 0;
                var upperString = original.ToUpper();
                var upperPattern = pattern.ToUpper();
                // The buffer grows by the most matches possible times the size change. For
                // example, "aXbX", pattern "x" and replacement "yy" give 4 * 1 = 4 extra
                // characters, a buffer of 8 and the result "ayybyy".
                var inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
                var chars = new char[original.Length + Math.Max(0, inc)];
                while ((position1 = upperString.IndexOf(upperPattern, position0)) != -1)
                {
                    for (var i = position0; i < position1; ++i)
                        chars[count++] = original[i];
                    for (var i = 0; i < replacement.Length; ++i)
                        chars[count++] = replacement[i];
                    position0 = position1 + pattern.Length;
                }
                // position0 stays 0 only when nothing matched, and then the original instance is
                // returned.
                if (position0 == 0)
                    return original;
                for (var i = position0; i < original.Length; ++i)
                    chars[count++] = original[i];
                return new string(chars, 0, count);
            }
        }
    }
