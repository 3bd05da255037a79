namespace Autodesk.Common.Diagnostics
{
    /// <summary>
    /// A started process that can be identified and ended (implemented by <see cref="ProcessWrapper"/>).
    /// </summary>
    public interface IProcess
    {
        int Id { get; }
        void Kill();
    }
}
