namespace Connectivity.Request.Runtime
{
    /// <summary>
    /// Entry point of a request library (an assembly of request handlers): the runtime creates
    /// each implementation it finds in a loaded library and tells it when the runtime starts and stops.
    /// </summary>
    public interface IRequestLibrary
    {
        void RequestRuntimeStart();

        void RequestRuntimeStop();
    }
}
