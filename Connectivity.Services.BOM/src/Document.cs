/*
 * Wraps a file path as a FileInfo and exposes its file name. Location stays null when the path is
 * null or empty or FileInfo rejects it, and Name reads Location.Name, so it needs Location set.
 */
using System;
using System.IO;

namespace Connectivity.Services.BOM
{
    public class Document : IDocument
    {
        public string Name
        {
            get
            {
                return Location.Name;
            }
        }

        public FileInfo Location { get; private set; }

        public Document(string fileLocation)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileLocation))
                {
                    Location = new FileInfo(fileLocation);
                }
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
