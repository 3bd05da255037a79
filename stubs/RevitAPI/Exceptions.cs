// Plain stand-in for the Autodesk.Revit.* host API: Autodesk.Revit.Exceptions.
namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException() { }
        public ApplicationException(string message) : base(message) { }
        public ApplicationException(string message, System.Exception inner) : base(message, inner) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException() { }
        public InvalidOperationException(string message) : base(message) { }
        public InvalidOperationException(string message, System.Exception inner) : base(message, inner) { }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException() { }
        public ArgumentException(string message) : base(message) { }
    }

    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() { }
        public OperationCanceledException(string message) : base(message) { }
    }

    public class CentralModelException : ApplicationException
    {
        public CentralModelException() { }
        public CentralModelException(string message) : base(message) { }
    }

    public class CentralFileCommunicationException : CentralModelException
    {
        public CentralFileCommunicationException() { }
        public CentralFileCommunicationException(string message) : base(message) { }
    }

    public class RevitServerException : ApplicationException
    {
        public RevitServerException() { }
        public RevitServerException(string message) : base(message) { }
    }

    public class RevitServerCommunicationException : RevitServerException
    {
        public RevitServerCommunicationException() { }
        public RevitServerCommunicationException(string message) : base(message) { }
    }
}
