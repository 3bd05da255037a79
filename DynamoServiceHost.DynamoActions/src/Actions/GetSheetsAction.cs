using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DynamoService;

namespace DynamoServiceHost.DynamoActions.Actions
{
    // Revit worker action to get all sheets from a document
    public class GetSheetsAction : DocumentAction
    {
        /// <summary>
        /// These keys must match what callers put in actionContext.
        /// </summary>
        private const string Param1Name = "revitFilePath";
        private const string Param2Name = "revitSheetsInfo";

        /// <summary>
        /// Constructor for one instance of GetSheetsAction
        /// </summary>
        internal GetSheetsAction(
            IRevitAppUtility revitAppUtility,
            IDynamoFuncWrapper dynamoFuncWrapper
            ):base(revitAppUtility, dynamoFuncWrapper)
        { }

        /// <summary>
        /// Func to get action ID in Dynamo Revit Service and display in calling logs
        /// </summary>
        public override string GetDynamoActionName()
        {
            // Renaming the class changes this action ID.
            return nameof(GetSheetsAction);
        }

        /// <summary>
        /// Func to create a list of arguments Name-Type pair
        /// </summary>
        protected override Dictionary<string, Type> CreateArgumentMetaData()
        {
            return new Dictionary<string, Type>
            {
                {Param1Name, typeof(string)},
                {Param2Name, typeof(List<RevitSheetsInfo>)}
            };
        }

        /// <summary>
        /// Worker part of GetSheetsAction
        /// </summary>
        /// <param name="revitDocument"> An instance of Document</param>
        /// <param name="actionContext"> An dictionary argument (Name, Value)</param>
        protected override bool DocumentExecution(
            Document revitDocument,
            Dictionary<string, object> actionContext)
        {
            // Get revitSheetsInfo parameter
            var sheetInfos = actionContext[Param2Name] as List<RevitSheetsInfo>;
            // Only printable, non-template views of the drawing-sheet type are kept, so sheets
            // that cannot be printed never reach the list.
            foreach (var currSheet in new FilteredElementCollector(revitDocument).OfClass(typeof(View)).Cast<View>().Where(curView => !curView.IsTemplate && curView.CanBePrinted && curView.ViewType == ViewType.DrawingSheet))
            {
                // A view passing the filter that is not a ViewSheet is skipped instead of failing
                // the whole run.
                var currentSheet = currSheet as ViewSheet;
                if (currentSheet is null)
                {
                    continue;
                }
                var newSheetsInfo = new RevitSheetsInfo()
                {
                    Id = currentSheet.Id.Value,
                    Name = currentSheet.Name,
                    SheetNumber = currentSheet.SheetNumber
                };

                // The caller must put a List<RevitSheetsInfo> under revitSheetsInfo; sheets are
                // appended, so existing entries stay.
                sheetInfos.Add(newSheetsInfo);
            }

            // Returns true even when the model has no sheets.
            return true;
        }

    }
}
