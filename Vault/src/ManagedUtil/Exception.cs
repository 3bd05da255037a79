/*
 * Rethrow first passes the exception to the MarshalUtilities server-error check, then rethrows it
 * if that call returns.
 */
using System;
using Connectivity.Common.SharedLib;

namespace ManagedUtil
{
    class Exception
    {
        public static void Rethrow(System.Exception ex)
        {
            MarshalUtilities.ThrowUnmanagedExceptionIfServerError(ex);

            throw ex;
        }
    }
}
