using System;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary>
        /// The content source of the file version: the server's content source named after the
        /// file's extension (the provider that reads files of that kind); null when the server
        /// has none for it.
        /// </summary>
        public static ContentSourceProvider GetContentSourceProviderRequestWrapper(long fileIterationId)
        {
            var services = ExplorerApp.Application.GetVdfConnection().WebServiceManager;
            string extension = Path.GetExtension(services.DocumentService.GetFileById(fileIterationId).Name ?? string.Empty).TrimStart('.');
            CtntSrc source = (services.AdminService.GetServerConfiguration().CtntSrcArray ?? new CtntSrc[0])
                .FirstOrDefault(s => string.Equals(s.SysName, extension, StringComparison.OrdinalIgnoreCase));
            return source == null ? null : new ContentSourceProvider(source.Id, source.SysName, source.DispName);
        }
    }
}
