/*
 * Exports views of an open Revit document to DWF, one export call per view id, with each id mapped
 * to its output path and options converted once from a publish option. The action declares its
 * expected context entries and types, then reports whether every view exported.
 */
using Autodesk.Revit.DB;
using DynamoService;
using System;
using System.Collections.Generic;

namespace DynamoServiceHost.DynamoActions.Actions
{
    public class CreateSheetAction : DocumentAction
    {
        // Revit Project file Path.
        private const string Param1Name = "revitFilePath";
        // path to the dwf file that would be generated. 
        private const string Param2Name = "viewId2DwfFilePath";
        private const string Param3Name = "dwfPublishOption";

        internal CreateSheetAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility, dynamoFuncWrapper)
        {
        }

        public override string GetDynamoActionName()
        {
            return "CreateSheetAction";
        }

        protected override Dictionary<string, Type> CreateArgumentMetaData()
        {
            // Each key names an actionContext entry; the paired type is what DocumentExecution
            // casts that entry to.
            return new Dictionary<string, Type>
            {
                { Param1Name, typeof(string) },
                { Param2Name, typeof(Dictionary<long, string>) },
                { Param3Name, typeof(RevitPublishOption) }
            };
        }

        protected override bool DocumentExecution(Document revitDocument,
            Dictionary<string, object> actionContext)
        {
            var viewDictionary = actionContext[Param2Name] as
                Dictionary<long, string>;
            var revitPublishOption = actionContext[Param3Name] as RevitPublishOption;
            // A value of the wrong type also arrives here as null, because `as` yields null
            // instead of throwing.
            if (viewDictionary == null || viewDictionary.Count == 0)
            {
                throw new DynamoServiceException(Resource.E_NOVIEWS);
            }
            var dwfExportOptions = m_dynamoFuncWrapper.ConvertToDWFExportOptions(revitPublishOption);
            // A failed view does not stop the loop; with three views where the second fails, all
            // three are attempted and false is returned.
            var allExported = true;
            foreach (var viewId in viewDictionary.Keys)
            {
                var viewSet = m_dynamoFuncWrapper.GetViewSet(revitDocument, viewId);
                // The final flag is true for every DwfType except OneFilePerSheet.
                if (!m_dynamoFuncWrapper.Export(revitDocument, viewSet, dwfExportOptions, viewDictionary[viewId], (revitPublishOption.DwfType != (int)DWFPublishSetup.OneFilePerSheet)))
                {
                    allExported = false;
                }
            }

            return allExported;
        }
    }
}
