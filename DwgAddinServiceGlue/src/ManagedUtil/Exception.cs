/*
 * Hands a caught exception to MarshalUtilities.ThrowUnmanagedExceptionIfServerError first, then
 * passes the same exception to Module1.bat.
 */
using System;
using Connectivity.Common.SharedLib;

namespace ManagedUtil
{
  internal class Exception
  {
    // Methods
    public static void Rethrow(System.Exception ex)
    {
      MarshalUtilities.ThrowUnmanagedExceptionIfServerError(ex);
      Module1.bat(ex);
    }
  }
}
