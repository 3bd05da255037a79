namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary> A full vault path of a file ("$/folder/name"), from its vault folder and file name. </summary>
    public class VaultFilePathAbsolute
    {
        public const char Separator = '/';

        public VaultFilePathAbsolute(string vaultFolderPath, string fileName)
        {
            FolderPath = vaultFolderPath.TrimEnd(Separator);
            FileName = fileName;
        }

        public VaultFilePathAbsolute(VaultFolderPathAbsolute vaultFolder, string fileName)
            : this(vaultFolder.FullPath, fileName)
        {
        }

        public string FolderPath { get; private set; }

        public string FileName { get; private set; }

        public string FullPath
        {
            get { return FolderPath + Separator + FileName; }
        }

        public override string ToString()
        {
            return FullPath;
        }
    }
}
