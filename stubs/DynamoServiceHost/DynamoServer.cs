// Stand-in for the helper process DynamoServiceHost.exe (absent): its IDynamoServer, which hands
// each call to the named action of part 078.
using System;
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using DynamoService;
using DynamoServiceHost.DynamoActions;

namespace DynamoServiceHost
{
    public class DynamoServer : IDynamoServer, IRevitAppUtility
    {
        private readonly IDynamoActionManager m_actionManager;

        public DynamoServer(Application revitApp)
        {
            RevitApp = revitApp;
            m_actionManager = new DynamoActionManager(this);
        }

        public Application RevitApp { get; }

        public void Initalize() { }

        /// <summary>Closes every model left open.</summary>
        public void Release()
        {
            foreach (var document in RevitApp.Documents)
            {
                document.Close(false);
            }
        }

        public bool Echo() { return true; }

        public bool IsFaulted() { return false; }

        public bool CreateDWF(string revitFilePath, string dwfFilePath, RevitPublishOption revitPublishOption)
        {
            return m_actionManager.Call("CreateDwfAction", revitFilePath, dwfFilePath, revitPublishOption);
        }

        public bool CreateDWFs(string revitFilePath, Dictionary<long, string> viewId2FilePath, RevitPublishOption revitPublishOption)
        {
            return m_actionManager.Call("CreateSheetAction", revitFilePath, viewId2FilePath, revitPublishOption);
        }

        public bool UpdateLinks(string revitFilePath, RevitResolveInfo resolveInfo)
        {
            return m_actionManager.Call("UpdateLinksAction", revitFilePath, resolveInfo);
        }

        public List<RevitSheetsInfo> GetSheets(string revitFilePath)
        {
            var sheets = new List<RevitSheetsInfo>();
            return m_actionManager.Call("GetSheetsAction", revitFilePath, sheets) ? sheets : null;
        }

        public Tuple<List<RevitLinksInfo>, List<RevitLinkError>> GetExistingLinks(string revitFilePath)
        {
            return GetLinks("GetExistingLinksAction", revitFilePath);
        }

        public Tuple<List<RevitLinksInfo>, List<RevitLinkError>> GetAllLinks(string revitFilePath)
        {
            return GetLinks("GetAllLinksAction", revitFilePath);
        }

        private Tuple<List<RevitLinksInfo>, List<RevitLinkError>> GetLinks(string actionName, string revitFilePath)
        {
            var links = new List<RevitLinksInfo>();
            var errors = new List<RevitLinkError>();
            return m_actionManager.Call(actionName, revitFilePath, links, errors) ? Tuple.Create(links, errors) : null;
        }

        public bool InvokeAction(string actionName, params object[] parameters)
        {
            return m_actionManager.Call(actionName, parameters);
        }

        public void CopyModel(string sourceFilePath, string destFileLocalPath, bool overwrite)
        {
            m_actionManager.Call("CopyModelAction", sourceFilePath, destFileLocalPath, overwrite);
        }

        public void ExtractPartAtomFromFamilyFile(string familyFilePath, string xmlFilePath)
        {
            m_actionManager.Call("ExtractPartAtomFromFamilyFileAction", familyFilePath, xmlFilePath);
        }

        public bool UpdateProjectInfo(string filePath, Dictionary<string, string> projectInfoForWriteback)
        {
            return m_actionManager.Call("UpdateProjectInfoAction", filePath, projectInfoForWriteback);
        }
    }
}
