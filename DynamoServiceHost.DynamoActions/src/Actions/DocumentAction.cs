using System.Collections.Generic;
using System;

namespace DynamoServiceHost.DynamoActions.Actions
{
    /// <summary>
    /// Opens the model at revitFilePath, runs DocumentExecution inside one transaction, and always
    /// closes the document.
    /// </summary>
    public class DocumentAction : DynamoAction
    {
        private const string RevitFilePathParamName = "revitFilePath";
        protected IDynamoFuncWrapper m_dynamoFuncWrapper;
        /// <summary>
        /// Defaults to false, so the two-argument constructor rolls back all changes and closes the
        /// document without saving.
        /// </summary>
        private bool m_commitChanges;

        /// <summary>
        /// Constructor of DocumentAction class
        /// </summary>
        /// <param name="revitAppUtility">RevitAppUtility needed for the class</param>
        /// <param name="dynamoFuncWrapper">DynamoFuncWrapper needed for the class</param>
        internal DocumentAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }

        internal DocumentAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper, bool commitChanges)
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
            m_commitChanges = commitChanges;
        }

        /// <summary>
        /// Get action name
        /// </summary>
        /// <returns>Action name</returns>
        public override string GetDynamoActionName()
        {
            return "DocumentAction";
        }

        /// <summary>
        /// Create new dictionary to save action parameters
        /// </summary>
        /// <returns>New dictionary</returns>
        protected override Dictionary<string, Type> CreateArgumentMetaData()
        {
            // Function parameter list
            // Parameter one - string - revit file path to be opened
            return new Dictionary<string, Type> { { RevitFilePathParamName, typeof(string) } };
        }

        /// <summary>
        /// Excute command to open Revit file and call function to execute
        /// </summary>
        /// <param name="actionContext">Action parameters</param>
        /// <returns>Action is executed successfully or not</returns>
        public override bool Execute(Dictionary<string, object> actionContext)
        {
            // Checks if we are processing a valid command
            if (!base.Execute(actionContext))
            {
                return false;
            }

            object pathObj;
            string revitFilePath;
            // This uses TryGetValue so a missing key returns false instead of throwing.
            if (!actionContext.TryGetValue(RevitFilePathParamName, out pathObj) || string.IsNullOrEmpty(revitFilePath = pathObj as string))
            {
                return false;
            }

            using (Autodesk.Revit.DB.Document revitDoc = m_dynamoFuncWrapper.OpenDocument(revitFilePath))
            using (Autodesk.Revit.DB.Transaction transaction = new Autodesk.Revit.DB.Transaction(revitDoc, Guid.Empty.ToString()))
            {
                transaction.Start();
                try
                {
                    //Execute command & function
                    bool result = DocumentExecution(revitDoc, actionContext);
                    // The transaction must end before the finally block closes the document.
                    if (m_commitChanges)
                        transaction.Commit();
                    else
                        transaction.RollBack();
                    return result;
                }
                catch
                {
                    // Rolls back before rethrowing so the document is not closed with an open
                    // transaction.
                    transaction.RollBack();
                    throw;
                }
                finally
                {
                    // Close file
                    revitDoc.Close(m_commitChanges);
                }
            }
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="revitDocument">Revit Document opened by command</param>
        /// <param name="actionContext">Action parameters</param>
        protected virtual bool DocumentExecution(Autodesk.Revit.DB.Document revitDocument, Dictionary<string, object> actionContext)
        {
            // Subclasses override this; the base action does nothing and reports failure.
            return false;
        }
    }
}
