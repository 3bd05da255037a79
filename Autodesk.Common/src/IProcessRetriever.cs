namespace Autodesk.Common
{
    /// <summary>
    /// Looks a process up by id; null when there is none.
    /// </summary>
    internal interface IProcessRetriever
    {
        IProcess GetProcessById(int processId);
    }
}
