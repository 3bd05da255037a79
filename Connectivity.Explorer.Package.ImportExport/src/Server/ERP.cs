/*
 * Wraps the package web-service calls used to import, export, preview and e-mail item and BOM
 * data, converting local objects to web proxy objects and back. Every public method reads the
 * shared connection through the Connection property, calls one PackageServiceMethods operation and
 * wraps any non-null reply in a PkgItemsAndBOM or PreviewInfo. Exports are fetched in parts into a
 * temporary folder, joined into the target file, and then the server copy is deleted. Previews
 * first upload the local file in chunks, and the returned package name is carried on the result so
 * that later calls can refer to the uploaded data.
 */
using System;
using System.IO;
using Ax = Autodesk.Connectivity.WebServices;
using VltCurrency = Autodesk.DataManagement.Client.Framework.Vault.Currency;
using VltConnections = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using VltCore = Autodesk.DataManagement.Client.Framework.Vault.Internal;
using VltBase = Connectivity.Application.VaultBase;
using VltPkgSvc = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.PackageServiceMethods;
using Connectivity.Request.Vault.Request.Authentication;
using System.Text;
using System.Collections.Generic;
using Connectivity.Explorer.Package.ImportExport.Objects;
namespace Connectivity.Explorer.Package.ImportExport.Server
{
    using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
    using Connectivity.Application.VaultBase;
    using Connectivity.Explorer.Package.ImportExport.Objects;
    using Connectivity.Request.Vault.Request.Authentication;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class ERP
    {
        /// <summary>
        /// Format string for the exception thrown by DownloadFile; {0} is filled with a caller
        /// label.
        /// </summary>
        private const string s_erpSvcInvalidPathError = "{0} - Invalid Path";

        /// <summary>
        /// Reads the singleton ConnectionManager on every access, so each call uses whatever
        /// connection is current at that moment rather than one captured earlier.
        /// </summary>
        protected static Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection Connection
        {
            get
            {
                return Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection;
            }
        }

        public static void DeletePackage(string packageName)
        {
            PackageServiceMethods.DeletePackage(Connection, packageName);
        }

        /// <summary>
        /// Sends the items and optional BOM to the server to be stored, and returns the server's
        /// resulting items and BOM, or null when the reply is null.
        /// </summary>
        public static PkgItemsAndBOM CommitImportedData(List<ItemInfo> items, BOMItemInfo bom)
        {
            PkgItemsAndBOM result = null;
            Ax.PkgItemsAndBOM axPackage;
            Ax.PkgBOM axBOM = null;
            // A null bom is allowed: the request then carries a null PkgBOM and only the item
            // array.
            if (bom != null)
            {
                axBOM = bom.ToProxyClass();
            }

            axPackage = PackageServiceMethods.CommitImportedData(Connection, new Ax.PkgItemsAndBOM
            {
                PkgItemArray = ItemInfo.ToProxyArray(items),
                PkgBOM = axBOM
            });

            if (axPackage != null)
            {
                result = new PkgItemsAndBOM(axPackage);
            }

            return result;
        }

        /// <summary>
        /// Asks the server to read a previously uploaded package (for example the name from
        /// GetPreviewInfoFromFile) in the given format, applying the property mapping, and wraps
        /// the reply.
        /// </summary>
        public static PkgItemsAndBOM ImportFromPackage(string packageName, DataFileFormat format, MappingInfo mappingInfo)
        {
            PkgItemsAndBOM result = null;
            Ax.PkgItemsAndBOM axPackage = null;
            // FF_CSVLEVEL is kept for any DataFileFormat value the switch does not list; the other
            // converters in this class default to FF_DWF instead.
            Ax.FileFormat axFormat = Ax.FileFormat.FF_CSVLEVEL;
            switch (format)
            {
                case DataFileFormat.DWF:                        axFormat = Ax.FileFormat.FF_DWF;            break;
                case DataFileFormat.CSV_LEVEL:                  axFormat = Ax.FileFormat.FF_CSVLEVEL;       break;
                case DataFileFormat.CSV_PARENT:                 axFormat = Ax.FileFormat.FF_CSVPARENT;      break;
                case DataFileFormat.TDL_LEVEL:                  axFormat = Ax.FileFormat.FF_TDLLEVEL;       break;
                case DataFileFormat.TDL_PARENT:                 axFormat = Ax.FileFormat.FF_TDLPARENT;      break;
                case DataFileFormat.XML:                        axFormat = Ax.FileFormat.FF_XML;            break;
                case DataFileFormat.OTHER:                      axFormat = Ax.FileFormat.FF_OTHER;          break;
            }
            axPackage = PackageServiceMethods.ImportFromPackage(Connection,
                    axFormat, MappingInfo.ToProxyClass(mappingInfo), packageName);

            if (axPackage != null)
            {
                result = new PkgItemsAndBOM(axPackage);
            }

            return result;
        }

        /// <summary>
        /// Has the server build an export file from the items, BOM and mapping pairs, then
        /// downloads that file to fullPathWithFilename.
        /// </summary>
        public static void DownloadPackage(List<ItemInfo> items, BOMItemInfo bom, DataFileFormat format, List<MappingPair> pairs, string fullPathWithFilename)
        {
            Ax.PkgBOM axBOM = null;
            if (bom != null)
            {
                axBOM = bom.ToProxyClass();
            }
            // UTF-8 is passed to every saved download part.
            Encoding encoding = Encoding.UTF8;
            Ax.FileFormat axFormat = Ax.FileFormat.FF_DWF;
            switch (format)
            {
                case DataFileFormat.DWF:                        axFormat = Ax.FileFormat.FF_DWF;        break;
                case DataFileFormat.CSV_LEVEL:                  axFormat = Ax.FileFormat.FF_CSVLEVEL;   break;
                case DataFileFormat.CSV_PARENT:                 axFormat = Ax.FileFormat.FF_CSVPARENT;  break;
                case DataFileFormat.TDL_LEVEL:                  axFormat = Ax.FileFormat.FF_TDLLEVEL;   break;
                case DataFileFormat.TDL_PARENT:                 axFormat = Ax.FileFormat.FF_TDLPARENT;  break;
                case DataFileFormat.XML:                        axFormat = Ax.FileFormat.FF_XML;        break;
                case DataFileFormat.OTHER:                      axFormat = Ax.FileFormat.FF_OTHER;      break;
            }
            // The server returns a name for the generated file, which is then used both to
            // download it and, after the download, to delete it on the server.
            Ax.FileNameAndURL ff = PackageServiceMethods.ExportToPackage(Connection, new Ax.PkgItemsAndBOM
            {
                PkgItemArray = ItemInfo.ToProxyArray(items),
                PkgBOM = axBOM
            }, axFormat, MappingPair.ToProxyArray(pairs));
            DownloadFile(Connection, ff.Name, fullPathWithFilename, encoding);
        }

        /// <summary>
        /// Fetches the latest items and the BOM of the requested type for a set of item ids in a
        /// single request.
        /// </summary>
        public static PkgItemsAndBOM GetItemsAndBOMsFromItemIds(List<Int64> iterIds, Ax.BOMTyp bomType)
        {
            PkgItemsAndBOM result = null;
            Ax.PkgItemsAndBOM axPackage = PackageServiceMethods.GetLatestPackageDataByItemIds(Connection, iterIds.ToArray(), bomType);

            if (axPackage != null)
            {
                result = new PkgItemsAndBOM(axPackage);
            }

            return result;
        }

        /// <summary>
        /// Same as GetItemsAndBOMsFromItemIds but for one item id, with the data taken as of
        /// dateTime.
        /// </summary>
        public static PkgItemsAndBOM GetItemAndBOMFromItemId(Int64 iterId, Ax.BOMTyp bomType, DateTime dateTime)
        {
            PkgItemsAndBOM result = null;
            Ax.PkgItemsAndBOM axPackage = PackageServiceMethods.GetPackageDataByItemId(Connection, iterId, bomType, dateTime);
            
            if (axPackage != null)
            {
                result = new PkgItemsAndBOM(axPackage);
            }

            return result;
        }

        /// <summary>
        /// Has the server resolve the given items and returns only an item array; the PkgBOM of the
        /// result is never set here.
        /// </summary>
        public static PkgItemsAndBOM UpdateItems(List<ItemInfo> items)
        {
            PkgItemsAndBOM result = null;
            Ax.PkgItemsAndBOM axPackage = new Ax.PkgItemsAndBOM()
            {
                PkgItemArray = PackageServiceMethods.ResolveImportedData(Connection, ItemInfo.ToProxyArray(items))
            };

            if (axPackage != null)
            {
                result = new PkgItemsAndBOM(axPackage);
            }

            return result;
        }

        /// <summary>
        /// Converts the attachment list to an array and hands it to the connection-taking SendEmail
        /// overload below.
        /// </summary>
        public static void SendEmail(string recipient, string sender, string subject, string body, List<string> attachmentFullPathNames)
        {
            SendEmail(Connection, recipient, sender, subject, body, attachmentFullPathNames.ToArray());
        }

        /// <summary>
        /// Uploads the file, asks the server for a preview of it in the chosen format, and returns
        /// that preview tagged with the package name the upload produced.
        /// </summary>
        public static PreviewInfo GetPreviewInfoFromFile(FileStream fileStream, string extension, DataFileFormat format)
        {
            Ax.FileFormat axFormat = Ax.FileFormat.FF_DWF;
            switch (format)
            {
                case DataFileFormat.DWF:
                    axFormat = Ax.FileFormat.FF_DWF;
                    break;
                case DataFileFormat.CSV_LEVEL:
                    axFormat = Ax.FileFormat.FF_CSVLEVEL;
                    break;
                case DataFileFormat.CSV_PARENT:
                    axFormat = Ax.FileFormat.FF_CSVPARENT;
                    break;
                case DataFileFormat.TDL_LEVEL:
                    axFormat = Ax.FileFormat.FF_TDLLEVEL;
                    break;
                case DataFileFormat.TDL_PARENT:
                    axFormat = Ax.FileFormat.FF_TDLPARENT;
                    break;
                case DataFileFormat.XML:
                    axFormat = Ax.FileFormat.FF_XML;
                    break;
                case DataFileFormat.OTHER:
                    axFormat = Ax.FileFormat.FF_OTHER;
                    break;
            }

            // The upload has to come first, because GetPreviewInfo identifies the data only by the
            // package name the upload returns.
            string packageName = UploadFile(Connection, extension, fileStream);
            Ax.Preview preview = PackageServiceMethods.GetPreviewInfo(Connection, packageName, axFormat);

            PreviewInfo result = null;
            if (preview != null)
            {
                result = new PreviewInfo(preview);
                // The name is kept on the result so that the caller can later pass it to
                // ImportFromPackage or DeletePackage.
                result.PackageName = packageName;
            }

            return result;
        }

        #region Private methods

        #region file support methods

        /// <summary>
        /// Rejects a null or empty target path before any request is made, then downloads in parts.
        /// </summary>
        private static void DownloadFile(VltConnections.Connection vdfConn, string fileURL, string fullPathWithFilename, Encoding encoding)
        {
            // Check new file destination path

            if ((null == fullPathWithFilename) || (fullPathWithFilename.Length < 1))
            {
                throw new Exception(string.Format(s_erpSvcInvalidPathError, "DocumentGetSyncService(service).DownloadFileVersion()"));
            }

            DownloadFileInParts(vdfConn, fileURL, fullPathWithFilename, encoding);
        }

        /// <summary>
        /// Downloads the server file in fixed-size byte ranges, saves each range as a numbered
        /// temporary file, joins them into the target and deletes the server copy. Example with a
        /// part size of 100 and a 250-byte file: ranges 0-99 and 100-199 return 100 bytes each,
        /// range 200-299 returns 50, the loop stops and numParts is 3. Because the loop ends only
        /// on a part shorter than partSize, a file of exactly 200 bytes needs a third request.
        /// </summary>
        private static void DownloadFileInParts(VltConnections.Connection vdfConn, string fileURL, string fullPathWithFileName, Encoding encoding)
        {
            long partSize = ResourcePartsUtils.GetPartSizeInBytes();
            int bufferSize = (int)ResourcePartsUtils.GetFileReadBufferSizeInBytes();

            long startIdx = 0;
            // stopIdx is inclusive, so each range spans exactly partSize bytes.
            long stopIdx = partSize - 1;

            string partListTempPath = ResourcePartsUtils.GetChunkingTempDir();

            int numParts = 0;

            try
            {
                // Chunk file names are numbered from 1, matching the numParts count handed to
                // RebuildFileFromParts.
                int fileCounter = 1;
                long currentFileSize = 0;

                while (true)
                {
                    // download file part
                    byte[] filePart = PackageServiceMethods.DownloadFilePart(vdfConn, fileURL, startIdx, stopIdx);
                    numParts++;
                    currentFileSize = filePart.Length;

                    // make file name
                    string partName = ResourcePartsUtils.BuildChunkFileName(fileCounter);

                    // save a temp file from a downloaded part
                    SecurityUtilities.SaveFileToDisk(filePart, Path.Combine(partListTempPath, partName), encoding);

                    // if we've gotten to the end, we're done
                    if (currentFileSize < partSize)
                    {
                        break;
                    }

                    // Advances both ends by partSize; for example, with a part size of 100 the
                    // range 0-99 becomes 100-199.
                    startIdx = stopIdx + 1;
                    stopIdx = stopIdx + partSize;
                    fileCounter = fileCounter + 1;
                }

                // The server copy is deleted only after the file has been rebuilt, so a failed
                // join leaves it on the server.
                ResourcePartsUtils.RebuildFileFromParts(numParts, fullPathWithFileName, partListTempPath, bufferSize);

                // Delete the file in file server.
                PackageServiceMethods.DeletePackage(vdfConn, fileURL);
            }
            finally
            {
                // Runs on success and on failure, so the temporary chunk folder is removed even
                // when a download or rebuild throws.
                ResourcePartsUtils.CleanupTempDir(partListTempPath);
            }
        }
        #endregion

        /// <summary>
        /// Reads each attachment into memory and sends its bare file name next to its bytes, so
        /// index i in both arrays belongs to the same file.
        /// </summary>
        public static void SendEmail(VltConnections.Connection vdfConn, string recipient, string sender, string subject, string body, string[] attachmentFullPathNames)
        {
            // With no attachments the name array stays null, while the content array is a
            // zero-length array.
            string[] attachmentsList = null;
            int attachmentsCount = attachmentFullPathNames.Length;
            byte[][] attachmentsContents = new Byte[attachmentsCount][];
            if (attachmentsCount > 0)
            {
                // get a list of attachment file names
                attachmentsList = new string[attachmentFullPathNames.Length];
                for (int i = 0; i < attachmentFullPathNames.Length; i++)
                {
                    attachmentsList[i] = Path.GetFileName(attachmentFullPathNames[i]);    //strip off directory
                    attachmentsContents[i] = SecurityUtilities.GetFileStream(attachmentFullPathNames[i]);
                }
            }

            PackageServiceMethods.SendEmail(vdfConn, recipient, sender,
                subject, body, attachmentsList, attachmentsContents);
        }

        //Added Extension for Item Attachment Support.
        public static string UploadFile(VltConnections.Connection vdfConn, string extension, FileStream fileStream)
        {
            string result = null;
            byte[] chunk = null;
            long bufferSize = ResourcePartsUtils.GetFileReadBufferSizeInBytes();
            // Offsets count from zero up to Length, so the stream is read as if positioned at its
            // start.
            long fileLen = fileStream.Length;
            long offset = 0;
            while (offset < fileLen)
            {
                // Shrinks the last request to the bytes that remain, so the final chunk is not
                // padded past the end of the file.
                if (bufferSize > (fileLen - offset))
                    bufferSize = fileLen - offset;
                chunk = ResourcePartsUtils.GetFileStreamBytes(fileStream, bufferSize);
                offset += bufferSize;
                result = PackageServiceMethods.UploadPackagePart(vdfConn, result, extension, chunk).Name;
            }

            return result;
        }

        #endregion
    }
}
