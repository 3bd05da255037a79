/*
 * Asserts that an async delegate throws exactly the given exception type, then passes the caught
 * exception to a callback.
 */
using System;
using System.Threading.Tasks;

namespace JALVIREX.Testing.Common
{
    public static class AssertEx
    {
        public static async Task ThrowsAsync<TException>(Func<Task> func, Action<TException> action)
            where TException : class
        {
            var exception = default(TException);
            Type expected = typeof(TException);
            Type actual = null;

            try
            {
                await func();
            }
            catch (Exception ex)
            {
                exception = ex as TException;
                actual = ex.GetType();
            }

            // Compares exact types, so a derived exception fails the assertion, as does no
            // exception at all.
            Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(expected, actual);
            action(exception);
        }
    }   
}
