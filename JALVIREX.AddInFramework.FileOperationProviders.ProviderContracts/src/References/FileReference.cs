/*
 * Describes one reference held by a file: an id, a path, a stored path, how updates are supported,
 * and string metadata. UpdateSupportType is the only member with a setter.
 */
using System;
using System.AddIn.Contract;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

// Contract form of the host view struct of the same name (part 104), as the adapters of parts 103 and 107 build it.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References
{
	[
	Serializable,
	GeneratedCode("PipelineBuilder", "1.0.0.0")
	]
	public struct FileReference
	{
		private string _refId;
		private string _path;
		private string _storedPath;
	
		private UpdateSupport _updateSupportType;

		/// <summary>
		/// Every copy of the struct shares this dictionary reference, which may be null.
		/// </summary>
		private IDictionary<string, string> _metadata;

		public FileReference(string refId, string path, string storedPath, UpdateSupport updateSupportType, IDictionary<string, string> metadata)
		{
			this._refId = refId;
			this._path = path;
			this._storedPath = storedPath;
			this._updateSupportType = updateSupportType;
			this._metadata = metadata;
		}

		public string RefId
		{
			get
			{
				return this._refId;
			}
		}

		public string Path
		{
			get
			{
				return this._path;
			}
		}
	
		public string StoredPath
		{
			get
			{
				return this._storedPath;
			}
		}

		public IDictionary<string, string> Metadata
		{
			get
			{
				return this._metadata;
			}
		}

		public UpdateSupport UpdateSupportType
		{
			get
			{
				return this._updateSupportType;
			}

			// Changes only the copy it is called on, so a value read from a list must be stored
			// back for the change to last.
			set
			{
				this._updateSupportType = value;
			}
		}
	}
}
