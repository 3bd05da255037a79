using System;
using System.Collections.Generic;
using DynamoServiceHost.DynamoActions;

namespace DynamoServiceHost
{
    /// <summary>
    /// Base of the helper host's actions: an action declares its arguments by name and type, and
    /// Execute refuses a context that lacks one of them or holds a value of another type.
    /// </summary>
    public abstract class DynamoAction : IDynamoAction
    {
        protected IRevitAppUtility m_revitAppUtility;
        private Dictionary<string, Type> m_argumentMetaData;

        protected DynamoAction(IRevitAppUtility revitAppUtility)
        {
            m_revitAppUtility = revitAppUtility;
        }

        public abstract string GetDynamoActionName();

        protected abstract Dictionary<string, Type> CreateArgumentMetaData();

        public Dictionary<string, Type> GetActionArgumentMetaData()
        {
            if (m_argumentMetaData == null)
            {
                m_argumentMetaData = CreateArgumentMetaData();
            }
            return m_argumentMetaData;
        }

        public virtual bool Execute(Dictionary<string, object> actionContext)
        {
            if (actionContext == null)
            {
                return false;
            }
            foreach (var argument in GetActionArgumentMetaData())
            {
                object value;
                if (!actionContext.TryGetValue(argument.Key, out value))
                {
                    return false;
                }
                if (value != null && !argument.Value.IsInstanceOfType(value))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
