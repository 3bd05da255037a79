namespace Connectivity.Explorer.Item
{
	using System.Collections;
	using System.Collections.Generic;

	using Connectivity.Explorer.Framework;
	using Connectivity.Services.Item;
	using System.Windows.Forms;
    using Connectivity.Common;

	/// <summary>
	/// Utility methods to support Add existing item on change orders and Released Items search.
	/// </summary>
	public class AddRelatedItemsUtils
	{
		/// <summary>
		/// Contract for a control that hosts tree list nodes whose check state decides how each
		/// explorer object is added to a change order.
		/// </summary>
		public interface IAddRelatedItemsActiveControl : ActiveControlObject
		{
			/// <summary>
			/// Gets the list of tree list selected nodes of the active control.
			/// </summary>
			/// <returns>The list of tree list selected nodes of the active control.</returns>
			IList GetSelectedTreeListNodes();

			/// <summary>
			/// Updates data source after change explorer object check state.
			/// </summary>
			/// <param name="updatedExplorerObjects">The list of updated explorer object updated check state.</param>
			void UpdateDataSourceAfterChangeCheckType(System.Collections.Generic.IList<IExplorerObject> updatedExplorerObjects);

			/// <summary>
			/// Gets the query explorer object check state delegate.
			/// </summary>
			/// <value>The query explorer object check state.</value>
			QueryExplorerObjectCheckStateDelegate QueryExplorerObjectCheckState { get; }

			/// <summary>
			/// Gets the change explorer object check state delegate.
			/// </summary>
			/// <value>The change explorer object check state delegate.</value>
			ChangeExplorerObjectCheckStateDelegate ChangeExplorerObjectCheckState { get; }
		}

		/// <summary>
		/// Represents the method that will handle the query explorer object check state event.
		/// </summary>
		/// <param name="explorerObject">The explorer object that is queried.</param>
		/// <param name="hasChecked">Determines whether explorer object has checked.</param>
		/// <param name="hasUnchecked">Determines whether explorer object has unchecked.</param>
		public delegate void QueryExplorerObjectCheckStateDelegate(IExplorerObject explorerObject, ref bool hasChecked, ref bool hasUnchecked);

		/// <summary>
		/// Represents the method that will handle the change explorer object check state event.
		/// </summary>
		/// <param name="explorerObject">The explorer object that is changed.</param>
		/// <param name="addToCOType">The change order types to which to add the item in.</param>
		public delegate bool ChangeExplorerObjectCheckStateDelegate(IExplorerObject explorerObject, ItemRevision.AddToCOTypes addToCOType);
	}
}
