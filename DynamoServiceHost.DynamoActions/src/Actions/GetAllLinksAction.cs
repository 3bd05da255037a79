/*
 * Reads a Revit model's transmission data and reports its external file references. After
 * validating the context, Execute appends one RevitLinksInfo per kept reference to the caller's
 * list, and one RevitLinkError per reference that throws while being read. Both lists belong to
 * the caller and are added to, not replaced. A local path must exist on disk, while a server path
 * skips that check. A model without transmission data counts as success, with both lists left as
 * they were.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using DynamoService;

namespace DynamoServiceHost.DynamoActions.Actions
{
    /// <summary>
    /// Get all the links of the given Revit document including the links not existing in local disk
    /// </summary>
    public class GetAllLinksAction:DynamoAction
    {
        #region private fields

        private const string Param1Name = "revitFilePath";
        private const string Param2Name = "revitLinksInfo";
        private const string Param3Name = "linkErrors";
        private IDynamoFuncWrapper m_dynamoFuncWrapper;

        #endregion

        #region Ctors

        internal GetAllLinksAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }

        #endregion

        #region DynamoAction overrides

        public override string GetDynamoActionName()
        {
            return "GetAllLinksAction";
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
            var filePath = actionContext[Param1Name] as string;
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // Both output lists must already exist in the context; a null or wrongly typed entry
            // fails the action before anything is read.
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
                // Only a local path is checked on disk; a missing local file returns false before
                // ReadTransmissionData is called.
                if (!modelpath.ServerPath)
                {
                    if (!File.Exists(filePath))
                    {
                        return false;
                    }
                }

                TransmissionData transmissionData = TransmissionData.ReadTransmissionData(modelpath);
                if (transmissionData == null)
                {
                    return true;
                }

                ICollection<ElementId> externalreferenceIds = transmissionData.GetAllExternalFileReferenceIds();
                foreach (ElementId refid in externalreferenceIds)
                {
                    // Created before the try so that a failure partway through still reports the
                    // fields already filled in.
                    RevitLinksInfo linkInfo = new RevitLinksInfo();
                    try
                    {
                        ExternalFileReference refData = transmissionData.GetDesiredReferenceData(refid);
                        //skip the links of these reference types
                        if (refData.ExternalFileReferenceType == (ExternalFileReferenceType)4
                            || refData.ExternalFileReferenceType == (ExternalFileReferenceType)0)
                        {
                            // References whose type is 4 or 0 end up in neither list.
                            continue;
                        }
                        linkInfo.ReferenceId = refid.Value.ToString();
                        linkInfo.LinkPath = ModelPathUtils.ConvertModelPathToUserVisiblePath(refData.GetPath());
                        // LinkPath keeps the path as stored in the reference, while FilePath
                        // starts equal to it and is made absolute below for relative links.
                        linkInfo.FilePath = linkInfo.LinkPath;
                        linkInfo.ReferenceType = (int)refData.ExternalFileReferenceType;
                        linkInfo.PathType = (int)refData.PathType;
                        linkInfo.IsWorkShared = false;
                        // A relative path without a UNC prefix is resolved against the host
                        // model's folder. For example, a host at C:\proj\a.rvt and a link at
                        // ..\links\b.rvt give C:\links\b.rvt once GetFullPath collapses the ..
                        // segment.
                        if (refData.PathType == PathType.Relative && !linkInfo.FilePath.StartsWith(@"\\"))
                        {
                            var absolutepath = Path.Combine(Path.GetDirectoryName(filePath), linkInfo.FilePath);
                            linkInfo.FilePath = Path.GetFullPath(absolutepath);
                        }
                        allLinks.Add(linkInfo);
                    }
                    catch (Exception ex)
                    {
                        // The error keeps the reference's partly filled info and the exception,
                        // and the loop continues with the next reference.
                        linkErrors.Add(new RevitLinkError
                        {
                            LinkInfo = linkInfo,
                            ErrorCode = RevitLinkError.RevitLinkErrorCodeEnum.Invalid,
                            Exception = (Exception)ex
                        });
                    }
                }
            }

            return true;
        }
        #endregion
    }
}
