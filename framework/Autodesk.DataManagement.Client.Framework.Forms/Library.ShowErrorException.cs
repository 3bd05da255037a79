using System;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary>Shows the readable message of an exception; a null caption shows the application's name.</summary>
        public static DialogResult ShowError(Exception exception, string caption)
        {
            Exception inner = exception;
            while (inner.InnerException != null && (inner is System.Reflection.TargetInvocationException || inner is AggregateException))
                inner = inner.InnerException;
            return ShowError(inner.Message, caption ?? Application.ProductName);
        }
    }
}
