namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    /// <summary> Maps a local path to the server's and back (Utilities.SingleFolderMapping, MultiFolderMappings). </summary>
    public interface IFolderMapping
    {
        string MapToDestination(string sourcePath);
        string MapToSource(string destinationPath);
    }

    /// <summary> The kind of value of a property definition. </summary>
    public enum DataType
    {
        String
    }
}
