/*
 * Resolves each link reference listed in a RevitResolveInfo against the transmission data of one
 * Revit file, and writes a result code and reason back into each entry. Execute runs the base
 * checks, reads the file path and resolve info from the action context, opens a TransmissionModel
 * on the file, and passes each reference to the injected wrapper's ResolveLink. If one reference
 * fails, that failure is recorded on its own entry and the rest are still processed.
 */
using System.Collections.Generic;
using Autodesk.Revit.Exceptions;
using DynamoService;

namespace DynamoServiceHost.DynamoActions.Actions
{
    public class UpdateLinksAction : DynamoAction
    {
        /// <summary>
        /// Param1Name and Param2Name are keys in the action context, and CreateArgumentMetaData
        /// declares them with the types that Execute casts to.
        /// </summary>
        private const string Param1Name = "revitFilePath";
        private const string Param2Name = "revitResolveInfo";
        private IDynamoFuncWrapper m_dynamoFuncWrapper;

        internal UpdateLinksAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper) 
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }
        public override string GetDynamoActionName()
        {
            return "UpdateLinksAction";
        }

        protected override Dictionary<string, System.Type> CreateArgumentMetaData()
        {
            return new Dictionary<string, System.Type>()
            {
                { Param1Name , typeof(string)},
                { Param2Name , typeof(RevitResolveInfo)},
            };
        }

        public override bool Execute(Dictionary<string, object> actionContext)
        {
            // When the base checks reject the context, the method returns false before any file is
            // touched.
            if (!base.Execute(actionContext)) { return false; }

            object revitFilePathObj;
            if (!actionContext.TryGetValue(Param1Name, out revitFilePathObj)) { return false; }

            string revitFilePath;
            // The `as` cast gives null for a non-string value, so a value of the wrong type and an
            // empty path both end in false.
            if (string.IsNullOrEmpty(revitFilePath = revitFilePathObj as string)) { return false; }

            var param2 = actionContext[Param2Name] as RevitResolveInfo;

            if (param2 == null) { return false; }

            // With no references there is nothing to resolve, so this counts as success and the
            // file is never opened.
            if (param2.RefMap.Keys == null || param2.RefMap.Keys.Count <= 0)
                return true;

            try
            {
                using (TransmissionModel model = new TransmissionModel(revitFilePath))
                {
                    // A model without transmission data also counts as success, and every entry's
                    // result is left as it was.
                    if (model.RevitTransmissionData == null)
                        return true;

                    foreach (string linkReferenceId in param2.RefMap.Keys)
                    {
                        var linkInfo = param2.RefMap[linkReferenceId];
                        // The reason stays empty on success, and only a thrown exception fills it
                        // in.
                        string errorReason = string.Empty;
                        RevitResolveInfo.ResultEnum errorCode = default(RevitResolveInfo.ResultEnum);
                        try
                        {
                            errorCode = m_dynamoFuncWrapper.ResolveLink(model,linkReferenceId, linkInfo);
                        }
                        catch (System.Exception ex)
                        {
                            errorCode = RevitResolveInfo.ResultEnum.FAILURE;
                            errorReason = ex.ToString();
                        }
                        // The outcome reaches the caller through these fields on its own
                        // RevitResolveInfo entries, because the returned bool only says whether
                        // the run happened.
                        linkInfo.Result = errorCode;
                        linkInfo.ResultDescription = errorReason;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // Only the file name is kept in the message, so "models/tower.rvt" is reported as
                // "tower.rvt".
                throw new DynamoServiceException(
                string.Format(Resource.ResolveFailed_ChildOpened, System.IO.Path.GetFileName(revitFilePath)));
            }

            return true; 
        }
    }
}
