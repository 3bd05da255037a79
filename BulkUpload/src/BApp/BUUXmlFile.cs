/*
 * Writes, reads and updates a small XML file that holds a project file name and an optional
 * library name, and keeps that file in step with the vault through check-out and check-in. Create
 * builds and saves the document, then reads it back through CreateFromFile, the only way to obtain
 * an instance. Update rewrites the tags on disk, calls Checkout, then checks the file in.
 * VaultMasterId starts at -1 and has to be set by the caller before any vault call.
 */
using BulkUpload.Server;
using System;
using System.Xml;
using Autodesk.Connectivity.WebServices;
using System.IO;

namespace BulkUpload.BApp
{
    public class BUUXmlFile
    {
        private BUUXmlFile(string fullFilePath, string ipjFilename, string libraryName)
        {
            // -1 means no vault master id yet; UndoCheckOut, Update and Checkout pass this value
            // straight to the server calls.
            VaultMasterId = -1;
            FullPath = fullFilePath;
            ProjectFilename = ipjFilename;
            LibraryName = libraryName;
        }

        public static string Name { get { return "BUU.xml"; } }

        public string ProjectFilename { get; private set; }

        public string LibraryName { get; private set; }

        public long VaultMasterId { get; set; }

        public string FullPath { get; private set; }

        #region public methods
        public void UndoCheckOut()
        {
            SvrFile.UndoCheckoutFile(VaultMasterId, FullPath);
        }
        public static void Create(string fileFullPath, string projectFileName, string libraryName)
        {
            try
            {
                XmlDocument buuXMLFile = new XmlDocument();

                XmlNode docNode = buuXMLFile.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
                buuXMLFile.AppendChild(docNode);

                // Element names come from resource strings rather than being written in the code.
                XmlElement rootTag = buuXMLFile.CreateElement(string.Empty, GeneralUtils.ResourceUtil.GetString("IDS_XML_ROOT_TAG"), string.Empty);
                buuXMLFile.AppendChild(rootTag);

                string[,] items = new string[,]{
                 { GeneralUtils.ResourceUtil.GetString("IDS_XML_PROJECTNAME_TAG"), projectFileName},
                 { GeneralUtils.ResourceUtil.GetString("IDS_XML_LIBRARYNAME_TAG"), libraryName}};

                // The bound of 2 matches the two rows of items, so the root gets the project
                // element first and the library element second.
                for (int iCount = 0; iCount < 2; iCount++)
                {
                    XmlElement ele = buuXMLFile.CreateElement(string.Empty, items[iCount, 0], string.Empty);
                    ele.InnerText = items[iCount, 1];
                    rootTag.AppendChild(ele);
                }

                buuXMLFile.Save(fileFullPath);

                // Reading the saved file back means a document that CreateFromFile cannot load
                // also fails Create; any such failure is logged and replaced by
                // CreateBUUXMLFailed.
                CreateFromFile(fileFullPath);
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log(ex);
                throw new BUUException(BUUExceptionCode.CreateBUUXMLFailed);
            }
        }

        public static BUUXmlFile CreateFromFile(string fileFullPath)
        {
            XmlDocument buuXMLFile = new XmlDocument();
            buuXMLFile.Load(fileFullPath);
            string ipjFileName = buuXMLFile.GetElementsByTagName("ProjectName")[0].InnerText;
            string libraryName = null; // set library name as null if not exist, incase of old BUU.xml file

            // condition for backcomaptible.
            // if Library name tag exist
            if (buuXMLFile.DocumentElement.ChildNodes.Count >= 2)
            {
                // Two or more root children are taken to mean the library tag is present; older
                // files with only the project tag leave libraryName null.
                libraryName = buuXMLFile.GetElementsByTagName("LibraryName")[0].InnerText;
                if (!string.IsNullOrEmpty(libraryName))
                {
                    // remove .lbr from name - BUU GUI Expects library name without extension
                    if (libraryName.IndexOf(".") != -1)
                    {
                        // Cuts at the last dot, so "Parts.v2.lbr" becomes "Parts.v2".
                        libraryName = libraryName.Substring(0, libraryName.LastIndexOf("."));
                    }
                }
            }

            return new BUUXmlFile(fileFullPath, ipjFileName, libraryName);
        }

        public void Update(string projectName, string libraryName)
        {
            XmlDocument buuXMLFile = new XmlDocument();
            buuXMLFile.Load(FullPath);

            if (string.IsNullOrEmpty(projectName) == false)
            {
                // ".ipj" is appended here, so callers pass the project name without its extension.
                buuXMLFile.GetElementsByTagName(GeneralUtils.ResourceUtil.GetString("IDS_XML_PROJECTNAME_TAG"))[0].InnerText = projectName + ".ipj";
                ProjectFilename = projectName + ".ipj";
            }

            if (string.IsNullOrEmpty(libraryName) == false)
            {
                // if it is a new one which has tag for Library Name
                if (buuXMLFile.DocumentElement.ChildNodes.Count == 2)
                {
                    // Only files with exactly two root children get the new library name, and the
                    // LibraryName property is not changed.
                    buuXMLFile.GetElementsByTagName(GeneralUtils.ResourceUtil.GetString("IDS_XML_LIBRARYNAME_TAG"))[0].InnerText = libraryName;
                }
            }

            buuXMLFile.Save(FullPath);

            Checkout();

            // Uploads the saved file under VaultMasterId with an empty comment and no file
            // associations.
            SvrFile.CheckinFile(VaultMasterId, string.Empty, false, FullPath, new FileAssocParam[0], null, null, true);
        }

        public void Checkout()
        {
            SvrFolder folderRoot = SvrFolder.GetFolderRoot();

            SvrFile file = SvrFile.GetLatestFileByMasterId(VaultMasterId);
            // A file that is already checked out is not checked out again.
            if (!file.CheckedOut)
            {
                file = SvrFile.CheckoutFile(folderRoot.Id, VaultMasterId, Environment.MachineName, Path.GetDirectoryName(FullPath), string.Empty, false);
            }

            // Fails when the file is still not checked out, or when the connected user's id
            // differs from the file's CreateUserId.
            if (!file.CheckedOut || LoginHelper.Instance.Connection.UserID != file.CreateUserId)
            {
                throw new BUUException(BUUExceptionCode.CheckoutFileFailed);
            }
        }
        #endregion
    }
}
