namespace Connectivity.Services.Document
{
    public partial class FileVersion
    {
        /// <summary> The version of the file (a search hit's file, say). </summary>
        public FileVersion(File file)
        {
            m_file = file;
        }
    }
}
