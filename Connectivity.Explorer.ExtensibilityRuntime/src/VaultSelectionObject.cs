using Connectivity.Explorer.Framework;

using Autodesk.Connectivity.Explorer.Extensibility;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	/// <summary>
	/// Represent a selected Vault explorer object
	/// </summary>
	public class VaultSelectionObject : ISelection
	{
		/// <summary>
		/// An immutable snapshot of a selected explorer object; the type, label and id are fixed at
		/// construction.
		/// </summary>
		private SelectionTypeId mTypeId;
		private string mLabel;
		private long mId;

		public VaultSelectionObject(SelectionTypeId typeId, string label, long id)
		{
			mTypeId = typeId;
			mLabel = label;
			mId = id;
		}

		/// <summary>
		/// Name of the selected object
		/// </summary>
		public string Label
		{
			get
			{
				return mLabel;
			}
		}

		/// <summary>
		/// Unique type of the selected object
		/// </summary>
		public SelectionTypeId TypeId
		{
			get
			{
				return mTypeId;
			}
		}

		/// <summary>
		/// Id of the selected object
		/// </summary>
		public long Id
		{
			get
			{
				return mId;
			}
		}
	}
}
