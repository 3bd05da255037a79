/*
 * Writes a lookup file next to the source file, named by appending ".r" to the source's string
 * form. It is XML with one root element holding the source's full path, and one child element per
 * unprocessed reference holding that reference's id and new full path. Nothing happens when the
 * source is open or there are no unprocessed references. Errors are traced rather than thrown, and
 * any output file left behind is marked hidden.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Navisworks
{
    /// <summary>
    /// Writes the new paths of a Navisworks file's unprocessed references to a hidden lookup file beside it.
    /// </summary>
    public class FileReferenceProvider : IFileReferencesProvider
    {
        private const string REFEXT = ".r";
        private const string PARENTNODE = "ParentNode";
        private const string PARENTPATH = "ParentPath";
        private const string CHILDNODE = "ChildNode";
        private const string REFID = "RefId";
        private const string NEWPATH = "NewPath";

        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            // Returning here leaves any existing lookup file from an earlier call as it is.
            if (model.FileOpened || model.GetUnprocessedReferences().Count() <= 0) return;

            var outfile = model.SourceFile?.ToString() + REFEXT;
            XmlWriter xw = null;

            try
            {
                // The old file is deleted first because an earlier call hid it, and on Windows
                // opening a hidden file with create mode fails.
                if (System.IO.File.Exists(outfile))
                {
                    System.IO.File.Delete(outfile);
                }

                xw = XmlWriter.Create(outfile);
                xw.WriteStartElement(PARENTNODE);
                xw.WriteAttributeString(PARENTPATH, model.SourceFile.FullPath);

                foreach (var reference in model.GetUnprocessedReferences())
                {
                    var newPath = reference.Path.FullPath;

                    xw.WriteStartElement(CHILDNODE);
                    xw.WriteAttributeString(REFID, reference.RefId);
                    xw.WriteAttributeString(NEWPATH, newPath);
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                xw.Flush();
            }
            catch (Exception e)
            {
                // A failure can leave a partial file, which is still closed and hidden below.
                System.Diagnostics.Trace.WriteLine(e);
            }
            finally
            {
                // The writer is closed before the attributes change so that the file handle is
                // released.
                xw?.Close();

                FileInfo fileInfo = new System.IO.FileInfo(outfile);
                if (fileInfo.Exists)
                {
                    // Combining with OR adds the hidden flag and keeps the file's other
                    // attributes.
                    fileInfo.Attributes = fileInfo.Attributes | System.IO.FileAttributes.Hidden;
                }
            }
            return;
        }
    }
}
