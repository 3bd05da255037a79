/*
 * Exports a Revit document's views to DWF or DWFX. DocumentAction opens the file, runs
 * DocumentExecution inside a transaction, then rolls back and closes without saving, since this
 * constructor leaves commitChanges false. This override turns the publish option into export
 * settings and a view set, and passes both to the wrapper's Export.
 */
using System.Collections.Generic;
using System;
using DynamoService;

namespace DynamoServiceHost.DynamoActions.Actions
{
    public class CreateDwfAction : DocumentAction
    {
        private const string Param1Name = "revitFilePath";
        private const string Param2Name = "dwfFilePath";
        private const string Param3Name = "dwfPublishOption";

        internal CreateDwfAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility, dynamoFuncWrapper)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }

        public override string GetDynamoActionName()
        {
            return "CreateDwfAction";
        }

        protected override Dictionary<string, Type> CreateArgumentMetaData()
        {
            var parameterDictionary = new Dictionary<string, Type>
            {
                { Param1Name, typeof(string) },
                { Param2Name, typeof(string) },
                { Param3Name, typeof(RevitPublishOption) }
            };
            return parameterDictionary;
        }

        /// <summary>
        /// The same DwfType test, anything other than 1, picks DWFX both in
        /// ConvertToDWFExportOptions and in the flag passed to Export. The two must agree, because
        /// Export casts the options to DWFXExportOptions when the flag is set.
        /// </summary>
        protected override bool DocumentExecution(Autodesk.Revit.DB.Document revitDocument, Dictionary<string, object> actionContext)
        {
            var dwfFilePath = actionContext[Param2Name] as string;
            var dwfPublishOption = actionContext[Param3Name] as RevitPublishOption;
            Autodesk.Revit.DB.DWFExportOptions dwfExportOptions = m_dynamoFuncWrapper.ConvertToDWFExportOptions(dwfPublishOption);
            var viewSet = m_dynamoFuncWrapper.GetViewSet(revitDocument, (ViewSelection)dwfPublishOption.RevitViewsSelectType);
            // Having no printable view for the chosen selection is raised as an error rather than
            // returned as false.
            if (viewSet == null)
            {
                throw new DynamoService.DynamoServiceException(Resource.E_NOVIEWS);
            }
            return m_dynamoFuncWrapper.Export(revitDocument, viewSet, dwfExportOptions, dwfFilePath, dwfPublishOption.DwfType != 1);
        }
    }
}
