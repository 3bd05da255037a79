namespace Autodesk.Common.Diagnostics
{
    /// <summary>
    /// Starting and listing processes (implemented by <see cref="ProcessMethods"/>).
    /// </summary>
    public interface IProcessMethods
    {
        IProcess Start(string fileName, string arguments);
        IProcess Start(string filename);
        IProcess[] GetProcessesByName(string name);
        IProcess[] GetProcesses();
    }
}
