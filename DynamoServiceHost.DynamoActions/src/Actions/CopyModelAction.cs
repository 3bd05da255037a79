/*
 * Copies a Revit model from one path to another as a named action. The argument metadata declares
 * two strings and a bool. Execute lets the base class check the context first and rejects null or
 * empty paths with false. It then hands the copy, with the overwrite flag, to the injected
 * wrapper.
 */
using System;
using System.Collections.Generic;

namespace DynamoServiceHost.DynamoActions.Actions
{
    public class CopyModelAction : DynamoAction
    {
        private const string Param1Name = "sourceFilePath";
        private const string Param2Name = "destFileLocalPath";
        private const string Param3Name = "overwrite";
        private IDynamoFuncWrapper m_dynamoFuncWrapper;

        internal CopyModelAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }

        public override string GetDynamoActionName()
        {
            return "CopyModelAction";
        }

        protected override Dictionary<string, Type> CreateArgumentMetaData()
        {
            var parameterDictionary = new Dictionary<string, Type>
            {
                { Param1Name, typeof(string) },
                { Param2Name, typeof(string) },
                { Param3Name, typeof(bool) },
            };
            return parameterDictionary;
        }

        /// <summary>
        /// Returns false without copying when the base check fails or either path is null, empty or
        /// not a string. Reaching true only means the wrapper call returned without throwing.
        /// </summary>
        public override bool Execute(Dictionary<string, object> actionContext)
        {
            if (!base.Execute(actionContext))
            {
                return false;
            }
            var sourceFilePath = actionContext[Param1Name] as string;
            if (string.IsNullOrEmpty(sourceFilePath))
            {
                return false;
            }
            var destFileLocalPath = actionContext[Param2Name] as string;
            if (string.IsNullOrEmpty(destFileLocalPath))
            {
                return false;
            }
            // The unboxing cast needs an actual bool in the context; a missing or null entry
            // throws here instead of returning false.
            var overwrite = (bool)actionContext[Param3Name];

            m_dynamoFuncWrapper.CopyModel(sourceFilePath, destFileLocalPath, overwrite);
            return true;
        }
    }
}
