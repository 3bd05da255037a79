/*
 * Keeps a name-keyed registry of actions and runs them by name with positional parameters. The
 * constructor that takes an IRevitAppUtility registers nine actions that share one
 * DynamoFuncWrapper. Call finds the action and pairs each parameter with the argument name at the
 * same position in the enumeration of the action's metadata keys. It then passes the resulting
 * dictionary to Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamoServiceHost.DynamoActions.Actions;

namespace DynamoServiceHost.DynamoActions
{
    /// <summary>
    /// Holds the helper host's actions by name. Call hands the parameters to the action in the
    /// order of its argument metadata.
    /// </summary>
    public class DynamoActionManager : IDynamoActionManager
    {
        private readonly Dictionary<string, IDynamoAction> m_actions = new Dictionary<string, IDynamoAction>();

        public DynamoActionManager()
        {
        }

        /// <summary>
        /// Registers every action of this library, all working through one DynamoFuncWrapper.
        /// </summary>
        public DynamoActionManager(IRevitAppUtility revitAppUtility)
        {
            // One wrapper instance is shared by every action registered below.
            var funcWrapper = new DynamoFuncWrapper(revitAppUtility);
            AddDynamoAction(new CreateDwfAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new CreateSheetAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new GetSheetsAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new GetExistingLinksAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new GetAllLinksAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new UpdateLinksAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new CopyModelAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new ExtractPartAtomFromFamilyFileAction(revitAppUtility, funcWrapper));
            AddDynamoAction(new UpdateProjectInfoAction(revitAppUtility, funcWrapper));
        }

        public bool AddDynamoAction(IDynamoAction dynamoAction)
        {
            string name = dynamoAction.GetDynamoActionName();
            // A second action with an existing name is rejected, and the first registration is
            // kept.
            if (m_actions.ContainsKey(name))
            {
                return false;
            }
            m_actions.Add(name, dynamoAction);
            return true;
        }

        public bool Call(string dynamoActionName, params object[] parameters)
        {
            IDynamoAction action;
            if (!m_actions.TryGetValue(dynamoActionName, out action))
            {
                return false;
            }
            var argumentNames = action.GetActionArgumentMetaData().Keys.ToList();
            // A null params array is treated as empty, so it can only succeed for an action that
            // declares no arguments.
            parameters = parameters ?? new object[0];
            // Counts must match exactly, so an action with two declared arguments called with
            // three values returns false without executing.
            if (parameters.Length != argumentNames.Count)
            {
                return false;
            }
            var actionContext = new Dictionary<string, object>();
            for (int i = 0; i < parameters.Length; i++)
            {
                actionContext.Add(argumentNames[i], parameters[i]);
            }
            return action.Execute(actionContext);
        }
    }
}
