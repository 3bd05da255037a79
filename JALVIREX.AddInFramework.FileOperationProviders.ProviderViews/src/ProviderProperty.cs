using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using System;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// The <see cref="ProviderProperty"/> is used to provider specific file properties
    /// </summary>
    [Serializable]
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public struct ProviderProperty
	{
        private string _name;
        private Guid _id;
        private PropertyDataType _dataType;
        private string _description;
        private bool _isPublic;
        private bool _readOnly;
        private string _defaultValue;
        private string _resultPropertyName;
        private PropertyDataType _resultDataType;
        private bool _resultIsGlobal;

        /// <summary>
        /// Initializes an instance of the <see cref="ProviderProperty"/> struct.
        /// </summary>
        /// <param name="name"> Name of the property, corresponding to the FilePropDef's DisplayName</param>
        /// <param name="id"> Unique identifier of the property, corresponding to the FilePropDef's ID.</param>
        /// <param name="dataType"> File property's data type enumeration <see cref="PropertyDataType"/>.</param>
        /// <param name="description">  An optional description for the property.</param>
        /// <param name="isPublic"> Determines if the property is visible to external clients.</param>
        /// <param name="readOnly"> Sets whether the property can be changed by a client.</param>
        /// <param name="defaultValue"> Provides an option default value for a client to set during end-user interaction.</param>
        /// <param name="resultPropertyName"> Name of the property as it will appear in the output set of properties.</param>
        /// <param name="resultDataType"> File result property's data type enumeration <see cref="PropertyDataType"/>.</param>
        /// <param name="resultIsGlobal"> Determines if the result property is global.</param>
        public ProviderProperty(string name
            , Guid id
            , PropertyDataType dataType
            , string description
            , bool isPublic
            , bool readOnly
            , string defaultValue
            , string resultPropertyName
            , PropertyDataType resultDataType
            , bool resultIsGlobal)
        {
            this._name = name;
            this._id = id;
            this._dataType = dataType;
            this._description = description;
            this._isPublic = isPublic;
            this._readOnly = readOnly;
            this._defaultValue = defaultValue;
            this._resultPropertyName = resultPropertyName;
            this._resultDataType = resultDataType;
            this._resultIsGlobal = resultIsGlobal;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Gets the identifier of the property.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Gets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public PropertyDataType DataType
        {
            get
            {
                return _dataType;
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is public.
        /// </summary>
        /// <value>
        /// True if this instance is public; otherwise, false.
        /// </value>
        public bool IsPublic
        {
            get
            {
                return _isPublic;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read-only.
        /// </summary>
        /// <value>
        /// True if this instance is read-only; otherwise, false.
        /// </value>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
        }

        /// <summary>
        /// Gets the name of the result property.
        /// </summary>
        /// <value>
        /// The name of the result property.
        /// </value>
        public string ResultPropertyName
        {
            get
            {
                return _resultPropertyName;
            }
        }

        /// <summary>
        /// Gets the type of the result data.
        /// </summary>
        /// <value>
        /// The type of the result data.
        /// </value>
        public PropertyDataType ResultDataType
        {
            get
            {
                return _resultDataType;
            }
        }

        /// <summary>
        /// Gets a value indicting whether the result property is global.
        /// </summary>
        /// <value>
        /// True if this instance is a global result; otherwise, false.
        /// </value>
        public bool ResultIsGlobal
        {
            get
            {
                return _resultIsGlobal;
            }
        }

        /// <summary>
        /// The named values of provider properties; the providers import it and name none yet.
        /// </summary>
        public static class Values
        {
        }
    }
}
