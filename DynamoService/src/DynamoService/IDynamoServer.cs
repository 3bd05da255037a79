/*
 * Declares the contract for a server that works on model files by path: it publishes DWF output
 * for one file or for several views, reads sheets and links, rewrites links and project info,
 * copies models, extracts a family's part atom XML and invokes named actions. It also has start-up
 * and release calls and health checks through IsFaulted and Echo.
 */
using System.Collections.Generic;

namespace DynamoService
{
    public interface IDynamoServer
    {
        void Initalize();
        void Release();
        bool CreateDWF(string revitFilePath, string dwfFilePath, RevitPublishOption revitPublishOption);
        bool CreateDWFs(string revitFilePath, Dictionary<long, string> viewId2FilePath, RevitPublishOption revitPublishOption);
        bool UpdateLinks(string revitFilePath, RevitResolveInfo resolveInfo);
        List<RevitSheetsInfo> GetSheets(string revitFilePath);
        System.Tuple<List<RevitLinksInfo>, List<RevitLinkError>> GetExistingLinks(string revitFilePath);
        System.Tuple<List<RevitLinksInfo>, List<RevitLinkError>> GetAllLinks(string revitFilePath);
        bool InvokeAction(string actionName, params object[] parameters);
        void CopyModel(string sourceFilePath, string destFileLocalPath, bool overwrite);
        void ExtractPartAtomFromFamilyFile(string familyFilePath, string xmlFilePath);
        bool UpdateProjectInfo(string filePath, Dictionary<string, string> projectInfoForWriteback);

        bool IsFaulted();

        bool Echo();
    }

    /// <summary>
    /// Each value is given explicitly from 0 to 3, so every name keeps its integer value even if
    /// the members are reordered.
    /// </summary>
    public enum ViewSelection
    {
        Single = 0,
        ViewsInModel = 1,
        SheetsInModel = 2,
        AllViewsSheetsInModel = 3
    }
}
