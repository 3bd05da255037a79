/*
 * Declares an Exception subclass whose constructors pass their message and inner exception on to
 * the base class.
 */
using System;

namespace JALVIREX.Service.Initializer
{
  public class AlreadyInitializedException: Exception
  {
    /// <summary>
    /// The default message is read from Resource.AlreadyInitializedEx.
    /// </summary>
    public AlreadyInitializedException() : base(Resource.AlreadyInitializedEx)
    {
    }
    public AlreadyInitializedException(String message): base(message)
    {
    }

    public AlreadyInitializedException(String message, Exception innerException): base(message, innerException)
    {
    }
  }
}
