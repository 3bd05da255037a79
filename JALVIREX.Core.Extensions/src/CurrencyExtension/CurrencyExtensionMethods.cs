/*
 * Exposes five conversions as extension methods; each passes its arguments unchanged to the
 * CurrencyExtensions method of the same name and returns its result.
 */
using System;
using System.Collections.Generic;

namespace JALVIREX.Core.Extensions.CurrencyExtension
{
    /// <summary>
    /// The conversions of <see cref="CurrencyExtensions"/> as extension methods, for the currency converters.
    /// </summary>
    public static class CurrencyExtensionMethods
    {
        public static T2[] ToArray<T1, T2>(this IEnumerable<T1> item, Func<T1, T2> creator)
        {
            return CurrencyExtensions.ToArray(item, creator);
        }

        public static byte[] ToArray(this Guid? id)
        {
            return CurrencyExtensions.ToArray(id);
        }

        public static Guid ToGuid(this byte[] bytes)
        {
            return CurrencyExtensions.ToGuid(bytes);
        }

        public static long ToTicks(this TimeSpan? ts)
        {
            return CurrencyExtensions.ToTicks(ts);
        }

        /// <summary>
        /// Called only as ToString(true) or ToString(false); a call with no argument binds to the
        /// instance Exception.ToString, since instance methods win over extensions.
        /// </summary>
        public static string ToString(this Exception exception, bool includeCallStack)
        {
            return CurrencyExtensions.ToString(exception, includeCallStack);
        }
    }
}
