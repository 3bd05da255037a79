namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// What a pack-and-go asks the handlers about: the file (by name, whose extension picks the
    /// pack-and-go handler) and its file class.
    /// </summary>
    public class PackAndGoContext
    {
        public PackAndGoContext(string fileName, string fileClass)
        {
            FileName = fileName;
            FileClass = fileClass;
        }

        public string FileName { get; private set; }

        public string FileClass { get; private set; }
    }
}
