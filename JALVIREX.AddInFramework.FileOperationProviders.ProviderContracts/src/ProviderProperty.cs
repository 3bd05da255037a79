/*
 * Describes one provider property: a name, a Guid id, a data type, a description, public and
 * read-only flags, and a default value held as a string. It also has a second name, data type and
 * global flag for a result. Each field is set once by the constructor and only read back.
 */
using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct ProviderProperty
	{
		private string _name;

		private Guid _id;

		/// <summary>
		/// DataType and ResultDataType are separate fields, so the result may have a different type
		/// from the property itself.
		/// </summary>
		private PropertyDataType _dataType;

		private string _description;

		private bool _isPublic;

		private bool _readOnly;

		/// <summary>
		/// Kept as text whatever DataType says; nothing here parses it or checks it against that
		/// type.
		/// </summary>
		private string _defaultValue;

		private string _resultPropertyName;

		private PropertyDataType _resultDataType;

		private bool _resultIsGlobal;

		/// <summary>
		/// All ten arguments are stored in order without any checks, so null strings pass through
		/// unchanged.
		/// </summary>
		public ProviderProperty(string name, Guid id, PropertyDataType dataType, string description, bool isPublic, bool readOnly, string defaultValue, string resultPropertyName, PropertyDataType resultDataType, bool resultIsGlobal)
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

		public string Name
		{
			get
			{
				return this._name;
			}
		}

		public Guid Id
		{
			get
			{
				return this._id;
			}
		}

		public PropertyDataType DataType
		{
			get
			{
				return this._dataType;
			}
		}

		public string Description
		{
			get
			{
				return this._description;
			}
		}

		public bool IsPublic
		{
			get
			{
				return this._isPublic;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
		}

		public string DefaultValue
		{
			get
			{
				return this._defaultValue;
			}
		}

		public string ResultPropertyName
		{
			get
			{
				return this._resultPropertyName;
			}
		}

		public PropertyDataType ResultDataType
		{
			get
			{
				return this._resultDataType;
			}
		}

		public bool ResultIsGlobal
		{
			get
			{
				return this._resultIsGlobal;
			}
		}



	}
}
