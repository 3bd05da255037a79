using System.Collections.Generic;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Writes the reference data (ids of the referenced files) into a file's references. </summary>
    public interface IFillReferenceDataExtensionHandler
    {
        bool FillReferenceData(RequestContext rContext, FileVersion fileVersion, List<FileVersion.Dependency> dependencyList, out string message);

        bool IsValidDependency(RequestContext rContext, FileVersion.Dependency dep);

        bool IsWarningDependency(RequestContext rContext, FileVersion.Dependency dep);
    }
}
