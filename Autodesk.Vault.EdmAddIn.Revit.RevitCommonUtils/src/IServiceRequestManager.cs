/*
 * Declares Revit Server REST helpers: URI builders per host, folder or file path, and a request
 * whose dynamic response the caller's convertor turns into T.
 */
using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    public interface IServiceRequestManager
    {
        T RequestRevitServerRestfulService<T>(string requestUri, Func<dynamic, T> convertor);
        string GetRequestBasicURI(string revitServerHost);
        string GetFolderContentsRequestURI(string revitServerFolderPath);
        string GetFileModelInfoRequestURI(string revitServerFilePath);
        string GetRSPropertiesRequestURI(string revitServerHost);
    }
}
