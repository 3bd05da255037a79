using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Linq;
using Connectivity.Explorer.Foundation.Controls;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraTreeList.Nodes;

namespace Connectivity.Explorer.DocumentPS.Admin.Controls {
	public class LifecycleCheckedTreeComboBox : CheckedTreeComboBox {
		public LifecycleCheckedTreeComboBox() {
			InitializeComponent();
		}

		/// <summary>
		/// Adds a lifecycle definition and its corresponding states to the tree of choices.
		/// </summary>
		public void AddDefinitionWithChildStates(LifecycleDefinition lifecycleDefinition, long[] checkedStateIds, string assocEntities,
			IEnumerable<LifecycleState> disabledStates = null) {
			if (lifecycleDefinition == null) throw new ArgumentNullException("lifecycleDefinition");
			if (checkedStateIds == null) throw new ArgumentNullException("checkedStateIds");

			// A null list means every state stays enabled.
			if (disabledStates == null)
				disabledStates = Enumerable.Empty<LifecycleState>();

			AddDefinitionWithChildStates_(lifecycleDefinition, checkedStateIds, assocEntities, disabledStates);
		}

		/// <summary>
		/// Returns all checked lifecycle states
		/// </summary>
		public IEnumerable<LifecycleState> GetCheckedLifecycleStates() {
			return GetCheckedLifecycleStates_();
		}

		private void AddDefinitionWithChildStates_(LifecycleDefinition lifecycleDefinition, long[] checkedStateIds, string assocEntities, IEnumerable<LifecycleState> disabledStates) {
			// For example, "Release" with "Files" gives "Release Files"; a null assocEntities
			// leaves a trailing space.
			var name = string.Format("{0} {1}", lifecycleDefinition.DisplayName, assocEntities);

			var definitionNode = AppendNode(name);
			
			// Derived from checkedStateIds only, not from later user clicks.
			var anyChecked = false;

			foreach (var state in lifecycleDefinition.States) {
				var isChecked = checkedStateIds.Contains(state.Id);

				// A state is disabled when disabledStates contains it by its default equality.
				CreateLifecycleStateTreeNode(state, isChecked, !disabledStates.Contains(state), definitionNode);

				if (isChecked) {
					anyChecked = true;
				}
			}
			
			//set the definition object afterwards, because Tag is bleed into the first state
			definitionNode.Tag = lifecycleDefinition;

			//mark the definition if any of its children are checked
			definitionNode.Checked = anyChecked;
		}

		private TreeListNode CreateLifecycleStateTreeNode(LifecycleState state, bool bChecked, bool bEnabled, TreeListNode parentNode) {
			var node = AppendNode(
				state.DisplayName,
				parentNode,
				bChecked,
				state);

			EnableNode(node, bEnabled, false);

			return node;
		}

		private IEnumerable<TreeListNode> GetLifecycleDefinitionNodes() {
			// Only top-level nodes whose Tag is a LifecycleDefinition count, so states are found
			// only beneath definition nodes, and only after the definition's Tag has been set.
			return Nodes.Where(n => n.Tag is LifecycleDefinition);
		}

		private IEnumerable<TreeListNode> GetLifecycleStateNodes() {
			return GetLifecycleDefinitionNodes().SelectMany(n => n.Nodes).Where(n => n.Tag is LifecycleState);
		}

		private IEnumerable<LifecycleState> GetCheckedLifecycleStates_() {
			// Lazily evaluated, so it reflects the check marks at enumeration time; pre-checked
			// disabled states are returned too.
			return GetLifecycleStateNodes().Where(n => n.Checked).Select(n => (LifecycleState)n.Tag);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
