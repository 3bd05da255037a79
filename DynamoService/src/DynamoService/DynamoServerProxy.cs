using System;
using System.Collections.Generic;
using Autodesk.IpcServiceFramework.Client;
using Autodesk.IpcServiceFramework.Client.NamedPipe;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;

namespace DynamoService
{
    /// <summary>
    /// Proxy interface for consumers to interact with the IDynamoServer
    /// </summary>
    public class DynamoServerProxy : IDynamoServer
    {

        /// <summary>
        /// IPC client interface
        /// </summary>
        IIpcClient<IDynamoServer> m_client = null;

        /// <summary>
        /// Executes the client's usage method after actually waiting for the limited timeout period
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task">underlying rpc task</param>
        /// <param name="millisecondsTimeout">usage timeout in milliseconds</param>
        /// <returns>response value</returns>
        private T RunWithTimeout<T>(Task<T> task, int millisecondsTimeout = 60 * 1000)
        {
            // True only when the task finished within the limit.
            bool completed = false;
            try
            {
                // Wait throws AggregateException when the task faults or is cancelled; it reaches
                // the caller as a DynamoServiceException with the remote message, as a timeout
                // does.
                completed = task.Wait(millisecondsTimeout);
            }
            catch (Exception e)
            {
                throw new DynamoServiceException(e.GetBaseException().Message, e);
            }

            // Result is read only after a completed Wait, so it does not block.
            if (!completed)
            {
                throw new DynamoServiceException(Resource.E_DYNAMOSERVICECHANNELUNAVAILABLE);
            }
            return task.Result;
        }

        /// <summary>
        /// Executes the client's usage method after actually waiting for the limited timeout period
        /// </summary>
        /// <param name="task">underlying rpc task</param>
        /// <param name="millisecondsTimeout">usage timeout in milliseconds</param>
        private void RunWithTimeout(Task task, int millisecondsTimeout = 60 * 1000)
        {
            try
            {
                // The outcome is discarded: a void call that times out or faults returns normally,
                // and the caller cannot tell it from success.
                task.Wait(millisecondsTimeout);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="client">IIpcClient for DynamoServerHost</param>
        public DynamoServerProxy(IIpcClient<global::DynamoService.IDynamoServer> client)
        {
            m_client = client;
        }

        /// <summary>
        /// Copies the file from SourceFilePath to DestFileLocalPath
        /// </summary>
        /// <param name="sourceFilePath">source path</param>
        /// <param name="destFileLocalPath">destination path</param>
        /// <param name="overwrite">overwrite</param>
        public void CopyModel(string sourceFilePath, string destFileLocalPath, bool overwrite)
        {
            // Every proxy call goes through RunWithTimeout with a one-minute default, so a hung
            // helper stalls the caller for at most that long.
            RunWithTimeout(m_client.InvokeAsync(c => c.CopyModel(sourceFilePath, destFileLocalPath, overwrite)));
        }

        /// <summary>
        /// Export single DWF file for a Revit file.
        /// </summary>
        /// <param name="revitFilePath">The file path to revit file</param>
        /// <param name="dwfFilePath">The file path of exported dwf file</param>
        /// <param name="revitPublishOption"></param>
        /// <returns>
        /// "true" if export dwf file successfully
        /// "false" will be returned
        /// 1. rollback happens during the revit opening
        /// 2. any errors during exporting
        /// </returns>
        public bool CreateDWF(string revitFilePath, string dwfFilePath, RevitPublishOption revitPublishOption)
        {
            // DWF export gets three minutes (180000 ms) instead of one. A timeout throws, as a
            // failed call does.
            return RunWithTimeout(m_client.InvokeAsync(c => c.CreateDWF(revitFilePath, dwfFilePath, revitPublishOption)), 3 * 60 * 1000);
        }

        /// <summary>
        /// Export multi DWF files for a Revit file.
        /// </summary>
        /// <param name="revitFilePath">The file path to revit file</param>
        /// <param name="viewId2FilePath">the view id to dwf file path map</param>
        /// <param name="revitPublishOption">The setting to control how to export dwf file</param>
        /// <returns>
        /// "true" if export dwf files successfully
        /// "false" will be returned
        /// 1. rollback happens during the revit opening
        /// 2. any errors during exporting
        /// </returns>
        public bool CreateDWFs(string revitFilePath, Dictionary<long, string> viewId2FilePath, RevitPublishOption revitPublishOption)
        {
            // Same three-minute limit as the single export, though many views are exported in one
            // call.
            return RunWithTimeout(m_client.InvokeAsync(c => c.CreateDWFs(revitFilePath, viewId2FilePath, revitPublishOption)), 3 * 60 * 1000);
        }

        /// <summary>
        /// Export the PartAtom data in the RFA file to an xml file. If the source file does not exist, throw an exception, else the xml file will be overwritten with an atomPub element in it even if the atomPub element is empty in the RFA file. If PartAtom data is missing in the RFA file, consuming application can still access the RVT file.              
        /// </summary>
        /// <param name="familyFilePath">The file path to the rfa family file</param>
        /// <param name="xmlFilePath">The file path of the partatom xml file</param>
        public void ExtractPartAtomFromFamilyFile(String familyFilePath, String xmlFilePath)
        {
            RunWithTimeout(m_client.InvokeAsync(c => c.ExtractPartAtomFromFamilyFile(familyFilePath, xmlFilePath)));
        }

        /// <summary>
        /// Gets the revit links in the file including those not loaded
        /// </summary>
        /// <param name="revitFilePath">Revit file path</param>
        /// <returns>Returns the general information for the revit links in this rvt file and detais of the files which had some error with the path computation</returns>
        public Tuple<List<RevitLinksInfo>, List<RevitLinkError>> GetAllLinks(string revitFilePath)
        {
            return RunWithTimeout(m_client.InvokeAsync(c => c.GetAllLinks(revitFilePath)));
        }

        /// <summary>
        /// Gets all the links that can be located on disk
        /// </summary>
        /// <param name="revitFilePath">Revit file path</param>
        /// <returns>Returns the general information for the resolvable revit links in this rvt file and detais of the files which had some error with the path computation</returns>
        public Tuple<List<RevitLinksInfo>, List<RevitLinkError>> GetExistingLinks(string revitFilePath)
        {
            return RunWithTimeout(m_client.InvokeAsync(c => c.GetExistingLinks(revitFilePath)));
        }

        /// <summary>
        /// Gets the sheets in the Revit file.
        /// </summary>
        /// <param name="revitFilePath">Revit file path</param>
        /// <returns>All information of sheets in this rvt file</returns>
        public List<RevitSheetsInfo> GetSheets(string revitFilePath)
        {
            return RunWithTimeout(m_client.InvokeAsync(c => c.GetSheets(revitFilePath)));
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initalize()
        {
            // As with the other void calls, a failure here is silent, so StartHost cannot tell
            // whether initialization happened.
            RunWithTimeout(m_client.InvokeAsync(c => c.Initalize()));
        }

        /// <summary>
        /// Invokes the named action on the server.
        /// </summary>
        public bool InvokeAction(string actionName, params object[] parameters) => RunWithTimeout(m_client.InvokeAsync(c => c.InvokeAction(actionName, parameters)));
    
        /// <summary>
        /// Determines whether this instance is faulted.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is faulted; otherwise, <c>false</c>.
        /// </returns>
        public bool IsFaulted()
        {
            return RunWithTimeout(m_client.InvokeAsync(c => c.IsFaulted()));
        }

        /// <summary>
        /// Release this instance.
        /// </summary>
        public void Release()
        {
            RunWithTimeout(m_client.InvokeAsync(c => c.Release()));
        }

        /// <summary>
        /// Updates all the Direct File Links in Revit file as specified.
        /// </summary>
        /// <param name="revitFilePath">The Revit file path.</param>
        /// <param name="resolveInfo">The reference to RevitResolveInfo corresponding to the file which has the links to be updated.</param>
        public bool UpdateLinks(String revitFilePath, RevitResolveInfo resolveInfo)
        {
            return RunWithTimeout(m_client.InvokeAsync(c => c.UpdateLinks(revitFilePath, resolveInfo)));
        }

        /// <summary>
        /// Update project information to revit file
        /// </summary>
        /// <param name="filePath">the target file</param>
        /// <param name="projectInfoForWriteback">writeback value</param>
        public bool UpdateProjectInfo(String filePath, Dictionary<string,string> projectInfoForWriteback)
        {
            return RunWithTimeout(m_client.InvokeAsync(c => c.UpdateProjectInfo(filePath, projectInfoForWriteback)));
        }

        /// <summary>
        /// Asks the service whether it is alive.
        /// </summary>
        public bool Echo()
        {
            // No reply within a minute or a failed call throws; StartHost treats a false reply as
            // a missing host.
            return RunWithTimeout(m_client.InvokeAsync(c => c.Echo()));
        }
    }
}
