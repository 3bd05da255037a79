using System;

namespace Connectivity.Common
{
    /// <summary> An error the user can resolve (a wrong input, a missing file): shown with its message alone. </summary>
    public class ResolvableException : Exception
    {
        public ResolvableException(string message)
            : base(message)
        {
        }

        public ResolvableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
