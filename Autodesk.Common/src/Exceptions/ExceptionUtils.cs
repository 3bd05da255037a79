using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Autodesk.Common.Exceptions
{
    public static class ExceptionUtils
    {
        /// <summary>
        /// Use this method to get a non-null object or throw an exception (InvalidOperationException).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="name"></param>
        /// <param name="additionalCustomMessage">Second sentence of message that may help a developer debug an exception.</param>
        /// <param name="callerName"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        [return: NotNull]
        public static T GetNonNullOrThrowWithCustomMessage<T>([NotNull] T t, string name, string additionalCustomMessage, [CallerMemberName] string callerName = "") where T : class
        {
            // Message format: "<name> was null unexpectedly in <caller>. <custom>".
            if (t is null) { throw new InvalidOperationException(name + " was null unexpectedly in " + callerName + ". " + additionalCustomMessage); }

            //NOTE: The null-forgiving operator (!) can be used here.
            //      See: https://docs.microsoft.com/en-us/dotnet/csharp/language-reference/operators/null-forgiving
            //      Usage: return t!;
            return t;
        }

        /// <summary>
        /// Use this method to get a non-null object or throw an exception (InvalidOperationException).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="name"></param>
        /// <param name="callerName"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        [return: NotNull]
        public static T GetNonNullOrThrow<T>([NotNull] T t, string name, [CallerMemberName] string callerName = "") where T : class
        {
            // Passes callerName on explicitly; otherwise the inner call would report this method
            // as the caller.
            return GetNonNullOrThrowWithCustomMessage(t, name, "", callerName);
        }

        /// <summary>
        /// Use this method to get a non-null object or throw an exception (InvalidOperationException).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="name"></param>
        /// <param name="callerName"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        [return: NotNull]
        public static T GetNonNullOrThrow<T>([NotNull] T? t, string name, [CallerMemberName] string callerName = "") where T : struct
        {
            // Unwraps the nullable so callers receive a plain struct.
            if (t.HasValue == false) { throw new InvalidOperationException(name + " had no value unexpectedly in " + callerName + "."); }

            return t.Value;
        }
    }
}
