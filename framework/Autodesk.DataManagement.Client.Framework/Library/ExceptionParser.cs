using System;

namespace Autodesk.DataManagement.Client.Framework.Library
{
    public static partial class ExceptionParser
    {
        /// <summary>
        /// The readable message of an exception: for an exception that only wraps another (a
        /// reflection call, a task), the message of the one it wraps.
        /// </summary>
        public static string GetMessage(Exception exception)
        {
            Exception inner = exception;
            while (inner.InnerException != null && (inner is System.Reflection.TargetInvocationException || inner is AggregateException))
                inner = inner.InnerException;
            return inner.Message;
        }
    }
}
