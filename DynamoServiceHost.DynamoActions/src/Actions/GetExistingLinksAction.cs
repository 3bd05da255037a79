/*
 * Reads a Revit model's transmission data without opening the model, and lists the external file
 * links whose targets can be found, either on disk or on a Revit Server. The caller passes the
 * model path and two lists in the action context. Each link found to exist is appended to the
 * first list, and each missing or failing link becomes an error record in the second. Relative
 * link paths are made absolute against the host model's folder, and a workshared Revit link is
 * checked at its central model path. Execute returns false when base validation fails, an argument
 * is missing or has the wrong type, or a local host file does not exist; otherwise it returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using DynamoService;

namespace DynamoServiceHost.DynamoActions.Actions
{
    /// <summary>
    /// Get all the links of the given Revit document whihc exist in local disk
    /// </summary>
    public class GetExistingLinksAction : DynamoAction
    {
        #region private fields

        /// <summary>
        /// These names are the keys the caller must use in the action context. The two list
        /// parameters are caller-owned outputs that are appended to and never cleared.
        /// </summary>
        private const string Param1Name = "revitFilePath";
        private const string Param2Name = "revitLinksInfo";
        private const string Param3Name = "linkErrors";
        private IDynamoFuncWrapper m_dynamoFuncWrapper;

        #endregion

        #region Ctors

        internal GetExistingLinksAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }

        #endregion

        #region DynamoAction overrides

        public override string GetDynamoActionName()
        {
            return "GetExistingLinksAction";
        }

        protected override Dictionary<string, Type> CreateArgumentMetaData()
        {
            var parameterDictionary = new Dictionary<string, Type>
            {
                { Param1Name, typeof(string) },
                { Param2Name, typeof(List<RevitLinksInfo>) },
                { Param3Name, typeof(List<RevitLinkError>) },
            };
            return parameterDictionary;
        }

        public override bool Execute(Dictionary<string, object> actionContext)
        {
            if (!base.Execute(actionContext))
            {
                return false;
            }
            // Indexing with [] instead of TryGetValue means a missing key throws
            // KeyNotFoundException rather than returning false.
            var filePath = actionContext[Param1Name] as string;
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // The as cast yields null for a value of the wrong type, so a wrong type gives the
            // same false result as a missing value.
            List<RevitLinksInfo> allLinks = actionContext[Param2Name] as List<RevitLinksInfo>;
            if (allLinks == null)
            {
                return false;
            }

            List<RevitLinkError> linkErrors = actionContext[Param3Name] as List<RevitLinkError>;
            if (linkErrors == null)
            {
                return false;
            }
            //Convert string path to modelpath
            using (ModelPath modelpath = ModelPathUtils.ConvertUserVisiblePathToModelPath(filePath))
            {
                // Only local paths are checked on disk; a server model path goes straight to
                // reading the transmission data.
                if (!modelpath.ServerPath)
                {
                    if (!File.Exists(filePath))
                    {
                        return false;
                    }
                }

                //read the tansmission data from modelpath
                TransmissionData transmissionData = TransmissionData.ReadTransmissionData(modelpath);
                if (transmissionData == null)
                {
                    // A model with no transmission data counts as success, and neither list is
                    // changed.
                    return true;
                }

                //Get all the external links
                ICollection<ElementId> externalreferenceIds = transmissionData.GetAllExternalFileReferenceIds();
                // A reference of a skipped type adds nothing to either list.
                foreach (ElementId refid in externalreferenceIds)
                {
                    //get the external file reference with reference id
                    ExternalFileReference refData = transmissionData.GetDesiredReferenceData(refid);
                    //skip the links of these reference types
                    if (refData.ExternalFileReferenceType != (ExternalFileReferenceType)4
                        && refData.ExternalFileReferenceType != (ExternalFileReferenceType)0)
                    {
                        // The reference id is set outside the try, so an error record from the
                        // catch below still names the failing link.
                        RevitLinksInfo linkInfo = new RevitLinksInfo();
                        // The id is set before the try, so error records still show which link
                        // failed.
                        linkInfo.ReferenceId = refid.Value.ToString();
                        try
                        {
                            linkInfo.LinkPath = ModelPathUtils.ConvertModelPathToUserVisiblePath(refData.GetPath());
                            linkInfo.FilePath = linkInfo.LinkPath;
                            linkInfo.ReferenceType = (int)refData.ExternalFileReferenceType;
                            linkInfo.PathType = (int)refData.PathType;

                            // LinkPath keeps the stored path, while FilePath gets the resolved
                            // one. For example, host C:\a\m.rvt with link ..\l\x.rvt gives
                            // C:\l\x.rvt. UNC paths are left as they are.
                            if (refData.PathType == PathType.Relative && !linkInfo.FilePath.StartsWith(@"\\"))
                            {
                                var absolutepath = Path.Combine(Path.GetDirectoryName(filePath), linkInfo.FilePath);
                                linkInfo.FilePath = Path.GetFullPath(absolutepath);
                            }

                            //if the link is revit link,  whether it is workshared is besed on the fileinfo of the link
                            if (refData.ExternalFileReferenceType == ExternalFileReferenceType.RevitLink && File.Exists(linkInfo.FilePath))
                            {
                                BasicFileInfo fileInfo = null;
                                // An unreadable link file leaves IsWorkShared at its default and
                                // FilePath unchanged, instead of turning the link into an error.
                                try
                                {
                                    // An unreadable link file is treated as unknown workshared
                                    // state, not as an error.
                                    fileInfo = BasicFileInfo.Extract(linkInfo.FilePath);
                                }
                                catch
                                {
                                    fileInfo = null;
                                }
                                if (fileInfo != null)
                                {
                                    linkInfo.IsWorkShared = fileInfo.IsWorkshared;
                                    if (linkInfo.IsWorkShared)
                                        linkInfo.FilePath = fileInfo.CentralPath;
                                }

                            }
                            else if (refData.PathType == PathType.Server)
                            {
                                // A link that is not a local Revit file but uses a server path is
                                // assumed to be workshared.
                                linkInfo.IsWorkShared = true;
                            }

                            // Revit Server paths cannot be checked with File.Exists, so a server
                            // request is used instead.
                            if (linkInfo.FilePath.StartsWith("RSN://"))
                            {
                                RevitServerRequestManager revitServerRequestManager = new RevitServerRequestManager();
                                // A fresh request manager is made for each server link.
                                if (revitServerRequestManager.IsRevitServerFileExisted(linkInfo.FilePath))
                                {
                                    allLinks.Add(linkInfo);
                                }
                                else
                                {
                                    // A server file that is not found gives a DoesNotExist record
                                    // with no exception attached.
                                    linkErrors.Add(new RevitLinkError
                                    {
                                        LinkInfo = linkInfo,
                                        ErrorCode = RevitLinkError.RevitLinkErrorCodeEnum.DoesNotExist
                                    });
                                }
                            }
                            else if (File.Exists(linkInfo.FilePath))
                            {
                                // Local and UNC paths are checked directly on disk; a missing file
                                // becomes a DoesNotExist record rather than being dropped.
                                allLinks.Add(linkInfo);
                            }
                            else
                            {
                                linkErrors.Add(new RevitLinkError
                                {
                                    LinkInfo = linkInfo,
                                    ErrorCode = RevitLinkError.RevitLinkErrorCodeEnum.DoesNotExist
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception while building or checking one link is recorded as
                            // Invalid along with the exception, and the loop continues with the
                            // next link.
                            linkErrors.Add(new RevitLinkError
                            {
                                LinkInfo = linkInfo,
                                ErrorCode = RevitLinkError.RevitLinkErrorCodeEnum.Invalid,
                                Exception = (Exception)ex
                            });
                        }
                    }
                }
            }
            // True is returned even when every link ended up in linkErrors, so callers must
            // inspect both lists.
            return true;
        }
        #endregion
    }
}
