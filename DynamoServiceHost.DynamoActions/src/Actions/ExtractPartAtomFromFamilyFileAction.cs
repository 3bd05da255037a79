/*
 * Extracts the part atom of a family file into an XML file through the injected wrapper. It first
 * runs the base check of the action context and then checks that both paths are non-empty strings.
 */
using System;
using System.Collections.Generic;

namespace DynamoServiceHost.DynamoActions.Actions
{
    public class ExtractPartAtomFromFamilyFileAction : DynamoAction
    {
        private const string Param1Name = "familyFilePath";
        private const string Param2Name = "xmlFilePath";
        private IDynamoFuncWrapper m_dynamoFuncWrapper;

        internal ExtractPartAtomFromFamilyFileAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }

        public override string GetDynamoActionName()
        {
            return "ExtractPartAtomFromFamilyFileAction";
        }

        protected override Dictionary<string, Type> CreateArgumentMetaData()
        {
            var parameterDictionary = new Dictionary<string, Type>
            {
                { Param1Name, typeof(string) },
                { Param2Name, typeof(string) }
            };
            return parameterDictionary;
        }

        /// <summary>
        /// Returns false without extracting when the base check fails or either path is null, empty
        /// or not a string. Exceptions from the extraction pass straight through to the caller.
        /// </summary>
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

            var xmlFilePath = actionContext[Param2Name] as string;
            if (string.IsNullOrEmpty(xmlFilePath))
            {
                return false;
            }

            //exttract the part atom of family
            m_dynamoFuncWrapper.ExtractPartAtomFromFamilyFile(filePath, xmlFilePath);

            // True is reached only when the extraction call returned normally.
            return true;
        }
    }
}
