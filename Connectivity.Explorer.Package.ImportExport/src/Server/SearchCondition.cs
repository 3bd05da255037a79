/*
 * Holds a single property search condition as an Ax.SearchCondition and exposes its fields through
 * properties that read and write that object directly. ConvertToWeb returns the held object
 * itself, so any property set after the call still shows in what was returned.
 */
using System;

namespace Connectivity.Explorer.Package.ImportExport.Server
{
    using Ax = Connectivity.Services.Item;

    public class SearchCondition
    {
        /// <summary>
        /// Local mirror of the web type's search scope, so callers do not need the Ax enum.
        /// </summary>
        public enum PropertySearchType
        {
            SingleProperty,
            AllProperties
        }

        /// <summary>
        /// Created in the constructor and never replaced, so it is never null.
        /// </summary>
        Ax.SearchCondition m_serverState;

        public SearchCondition()
        {
            m_serverState = new Ax.SearchCondition();
        }

        public Ax.SearchCondition ConvertToWeb()
        {
            return m_serverState;
        }

        public Int64 PropertyDefinitionID
        {
            set
            {
                m_serverState.PropertyDefinitionID = value;
            }
            get
            {
                return m_serverState.PropertyDefinitionID;
            }
        }

        public Int64 SearchOperator
        {
            set
            {
                m_serverState.SearchOperator = value;
            }
            get
            {
                return m_serverState.SearchOperator;
            }
        }

        public string SearchText
        {
            set
            {
                m_serverState.SearchText = value;
            }
            get
            {
                return m_serverState.SearchText;
            }
        }

        /// <summary>
        /// Maps between the two enums; any value other than AllProperties becomes SingleProperty in
        /// both directions.
        /// </summary>
        public PropertySearchType PropSearchType
        {
            set
            {
                if (value == PropertySearchType.AllProperties)
                {
                    m_serverState.PropSearchType = Ax.SearchCondition.PropertySearchType.AllProperties;
                }
                else
                {
                    m_serverState.PropSearchType = Ax.SearchCondition.PropertySearchType.SingleProperty;
                }
            }
            get
            {
                if (m_serverState.PropSearchType == Ax.SearchCondition.PropertySearchType.AllProperties)
                {
                    return PropertySearchType.AllProperties;
                }
                else
                {
                    return PropertySearchType.SingleProperty;
                }
            }
        }
    }
}
