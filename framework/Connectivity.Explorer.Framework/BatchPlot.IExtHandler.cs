namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The extension handler of a kind of file: hands out the object that carries out an explorer
    /// command ("document.batchplot", "document.rename", ...) on such files, or null.
    /// </summary>
    public interface IExtHandler
    {
        object GetCommandHandler(string command, string filename, string fileClass);

        object GetDefaultCommandHandler(string command);
    }
}
