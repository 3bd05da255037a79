/*
 * Forwards package import, export, preview, transfer and email calls to the connection's
 * PackageService, with arguments passed through unchanged. The types connect the calls.
 * ImportFromPackage yields a PkgItemsAndBOM, which is the type that CommitImportedData takes and
 * returns. ResolveImportedData works on its PkgItem array. GetLatestPackageDataByItemIds and
 * GetPackageDataByItemId return the PkgItemsAndBOM that ExportToPackage takes. Each method reads
 * the service through conn when it is called, and none catches service faults.
 */
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    /// <summary>The package (ERP import/export) service's calls made under a connection.</summary>
    public static partial class PackageServiceMethods
    {
        public static void DeletePackage(Connection conn, string packageName)
        {
            conn.WebServiceManager.PackageService.DeletePackage(packageName);
        }

        /// <summary>
        /// The returned package is the service's answer, not the argument handed back.
        /// </summary>
        public static PkgItemsAndBOM CommitImportedData(Connection conn, PkgItemsAndBOM package)
        {
            return conn.WebServiceManager.PackageService.CommitImportedData(package);
        }

        /// <summary>
        /// The map and format tell the service how to read the named package; the result is not
        /// stored here.
        /// </summary>
        public static PkgItemsAndBOM ImportFromPackage(Connection conn, FileFormat format, Map map, string packageName)
        {
            return conn.WebServiceManager.PackageService.ImportFromPackage(format, map, packageName);
        }

        public static FileNameAndURL ExportToPackage(Connection conn, PkgItemsAndBOM package, FileFormat format, MapPair[] pairs)
        {
            return conn.WebServiceManager.PackageService.ExportToPackage(package, format, pairs);
        }

        public static PkgItemsAndBOM GetLatestPackageDataByItemIds(Connection conn, long[] itemIds, BOMTyp bomType)
        {
            return conn.WebServiceManager.PackageService.GetLatestPackageDataByItemIds(itemIds, bomType);
        }

        /// <summary>
        /// The date is passed to the service unchanged, with no time-zone conversion in this layer.
        /// </summary>
        public static PkgItemsAndBOM GetPackageDataByItemId(Connection conn, long itemId, BOMTyp bomType, DateTime date)
        {
            return conn.WebServiceManager.PackageService.GetPackageDataByItemId(itemId, bomType, date);
        }

        public static PkgItem[] ResolveImportedData(Connection conn, PkgItem[] items)
        {
            return conn.WebServiceManager.PackageService.ResolveImportedData(items);
        }

        public static Preview GetPreviewInfo(Connection conn, string packageName, FileFormat format)
        {
            return conn.WebServiceManager.PackageService.GetPreviewInfo(packageName, format);
        }

        /// <summary>
        /// start and stop are passed unchecked, so invalid ranges are left for the service to
        /// reject.
        /// </summary>
        public static byte[] DownloadFilePart(Connection conn, string packageName, long start, long stop)
        {
            return conn.WebServiceManager.PackageService.DownloadFilePart(packageName, start, stop);
        }

        /// <summary>
        /// The names and contents arrays are passed separately, and nothing here checks that their
        /// lengths match.
        /// </summary>
        public static void SendEmail(Connection conn, string recipient, string sender, string subject, string body, string[] attachmentNames, byte[][] attachments)
        {
            conn.WebServiceManager.PackageService.SendEmail(recipient, sender, subject, body, attachmentNames, attachments);
        }

        /// <summary>
        /// Each call sends one part; the name and extension given here say which package the part
        /// belongs to.
        /// </summary>
        public static FileNameAndURL UploadPackagePart(Connection conn, string packageName, string extension, byte[] part)
        {
            return conn.WebServiceManager.PackageService.UploadPackagePart(packageName, extension, part);
        }
    }
}
