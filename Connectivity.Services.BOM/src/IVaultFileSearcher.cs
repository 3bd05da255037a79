namespace Connectivity.Services.BOM
{
    /// <summary>
    /// Resolves local working-folder files to vault ids. The implementations used here return -1
    /// when nothing is found.
    /// </summary>
    public interface IVaultFileSearcher
    {
        /// <summary>
        /// Looks for the project file in the same folder
        /// </summary>
        /// <param name="localPath">local path of the project file</param>
        /// <returns>project file id. Returns -1 if not found</returns>
        long FindProjectFileId(out string localPath);

        /// <summary>
        /// Finds the child id for the specified document. It merely searches the
        /// local working folder for the specified document in vault and returns the id
        /// if found. This method only look for documents in the working folder and no
        /// where else.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        long FindChildId(IDocument document);

        /// <summary>
        /// Finds the id of the file by its Path
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        long FindChildId(string fullPath);
    }
}
