/*
 * A WinForms user control that lists the change orders held by the shared WorkListManager as a
 * flat tree, sorted by approval deadline, inside an explorer navigation pane. When it is built it
 * shows a loading placeholder and subscribes to the manager's Reloaded event, the application's
 * sign-out event, and its own visibility and system-color events. Refresh puts the placeholder
 * back and asks the manager to reload, and the Reloaded callback rebuilds the nodes through
 * Populate. Each node carries a Shortcut in its Tag, and a mouse press on a node calls Select on
 * that shortcut. The manager and sign-out subscriptions are removed when the tree's handle is
 * destroyed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.ShortcutMgr;
using Connectivity.Explorer.Framework.Util;
using Connectivity.Request.Foundation.Currency;
using Shortcut = Connectivity.Explorer.Framework.ShortcutMgr.Shortcut;
using ApplicationClass = Connectivity.Application.VaultBase.ApplicationClass;


namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Provides proper Vault and Inventor Explorer skinning for a navigation tree.
	/// </summary>
	[
	NavPaneTree(true)
	]
	public class COWorklistControl : System.Windows.Forms.UserControl, IExplorerControl, IExplorerControlHelpContextProvider
	{
		public const string SERVICE_NAME = "CO Worklist Control";
		/// <summary>
		/// Guards Populate against re-entry while the node list is being rebuilt.
		/// </summary>
		private bool m_populating = false;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The change-order icon is the only image the constructor registers here, and Populate
		/// gives every node ImageIndex 0.
		/// </summary>
		private ImageInfoList m_nodeImageList;
		private System.Windows.Forms.TreeView workView;

		public delegate void SelectShortcutDelegate(Shortcut current);
		/// <summary>
		/// Initialised to OnSelectShortcut in the constructor; workView_MouseDown calls
		/// OnSelectShortcut directly rather than through this field.
		/// </summary>
		public SelectShortcutDelegate SelectShortcut;
		
		public COWorklistControl()
		{
			InitializeComponent();
			ApplyTreeviewWorkarounds();
			m_nodeImageList = new ImageInfoList(false);
			SelectShortcut = new SelectShortcutDelegate(OnSelectShortcut);
			m_nodeImageList.GetImageIndex(new ImageInfo(FrameworkImages.ImageIds16.CO.ToString(),
                            () => FrameworkImages.GetImage(FrameworkImages.ImageIds16.CO)));
			workView.ImageList = m_nodeImageList.ImageList;
			workView.MouseDown += new MouseEventHandler(workView_MouseDown);
			workView.HandleDestroyed += new EventHandler(workView_HandleDestroyed);
			// WorkListManager.Instance is a shared singleton, so this subscription stays in place
			// unless workView_HandleDestroyed removes it.
			WorkListManager.Instance.Reloaded += new System.EventHandler(OnReloadedWorklist);
			workView.VisibleChanged += new EventHandler(OnTreeVisibleChanged);
			this.VisibleChanged += new EventHandler(OnVisibleChanged);
			this.SystemColorsChanged += new EventHandler(OnStyleChanged);
			VaultExplorerAppBase.AppSignout += new EventHandler(OnVaultSignOut);

			// The constructor does not request a reload, so the placeholder stays until the
			// manager next raises Reloaded.
			ResetList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region IExplorerControl Members

        /// <summary>
        /// Find the VaultBase Application which owns this Content. Used to retrieve the Vault Connection 
        /// </summary>
        private ApplicationClass VaultExplorerAppBase
        {
            get
            {
                return Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance;
            }
        }


		public ExplorerSelectionSet SelectionSet
		{
			get { return null; }
		}

		public Control Control
		{
			get { return this; }
		}

		/// <summary>
		/// Explorer-driven selection, activation and deactivation are ignored by this control.
		/// </summary>
		public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
		{
		}

		public void Deactivate()
		{
		}

		public ISelectionProvider SelectionProvider
		{
			get { return null; }
		}

		public void Activate(IExplorerObject activatedObject)
		{
		}
		#endregion

		/// <summary>
		/// The placeholder node has no Tag, so a mouse press on it passes null to OnSelectShortcut,
		/// which then does nothing.
		/// </summary>
		private void ResetList()
		{
			workView.BeginUpdate();
			this.workView.Nodes.Clear();
			// add loading text
			this.workView.Nodes.Add(Resource.ECOListLoading);
			workView.EndUpdate();
		}

		/// <summary>
		/// The real list appears only when the manager raises Reloaded, which calls Populate; until
		/// then the placeholder is shown.
		/// </summary>
		public override void Refresh()
		{
			ResetList();
			WorkListManager.Instance.Reload();
		}

		public ICustomizer Customizer
		{
			get { return null; }
		}

		public CommandProviderSet CommandProviders
		{
			get { return null; }
		}

		/// <summary>
		/// Applies workarounds to make sure the tree view has proper icons etc.
		/// </summary>
		private void ApplyTreeviewWorkarounds()
		{
			Api.CommonControlSetVersion(workView);
			Api.SetItemHeight(workView, -1);
		}

		/// <summary>
		/// Invoked when the visibility of the tree changed.
		/// </summary>
		private void OnTreeVisibleChanged(object sender, EventArgs e)
		{
			if (!workView.Visible)
				return;

			// Trigger a size recalculation
			int width = workView.Width;
			workView.Width = 0;
			// Setting the width to 0 and back forces the tree to recompute its layout.
			workView.Width = width;

			// Force each node to remeasure itself
			if (workView.Nodes.Count > 0)
			{
				// Only the node at index 0 has its text reassigned, and an empty tree skips this
				// step.
				workView.Nodes[0].Text = workView.Nodes[0].Text;
			}
		}

		/// <summary>
		/// Resets fonts, for example called through system color change.
		/// </summary>
		private void SetFont()
		{
			Font iconFont = Connectivity.Common.SystemFonts.IconTitleFont;

			// A null system font leaves every font unchanged and skips the layout refresh.
			if (iconFont != null)
			{
				this.Font = iconFont;
				workView.Font = iconFont;

				UpdateNodeFonts(workView.Nodes, iconFont);
				// Calls the visibility handler directly to redo the width reset after the font
				// change; it returns early if the tree is hidden.
				OnTreeVisibleChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Goes through all nodes and sets proper fonts.
		/// </summary>
		private void UpdateNodeFonts(TreeNodeCollection nodes, Font iconFont)
		{
			// Recurses into child nodes; only nodes with their own NodeFont are replaced, and the
			// rest pick up workView.Font.
			foreach (TreeNode node in nodes)
			{
				if (node.NodeFont != null)
				{
					FontStyle style = iconFont.Style;
					// FontStyle.Regular is 0, so OR-ing it changes nothing. For example, an Italic
					// icon font on a bold node gives Italic | Bold.
					style |= node.NodeFont.Bold ? FontStyle.Bold : FontStyle.Regular;

					node.NodeFont = FontUtils.CreateDerivativeFont(iconFont, iconFont.SizeInPoints, style);
				}

				UpdateNodeFonts(node.Nodes, iconFont);
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COWorklistControl));
			this.workView = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// workView
			// 
			this.workView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.workView, "workView");
			this.workView.ItemHeight = 16;
			this.workView.Name = "workView";
			this.workView.ShowLines = false;
			this.workView.ShowPlusMinus = false;
			this.workView.ShowRootLines = false;
			// 
			// COWorklistControl
			// 
			this.Controls.Add(this.workView);
			this.Name = "COWorklistControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}

		#region IExplorerControlHelpContextProvider Members

		public string HelpContext
		{
			get { return "Change Order List";}
		}

		#endregion

        protected void Populate ()
        {
			// A call made while a rebuild is already running is dropped rather than queued.
			if (m_populating)
				return;
			
			// Clear list
			workView.BeginUpdate();
			m_populating = true;

			TreeNode selectedNode = workView.SelectedNode;
			workView.Nodes.Clear();

			List<Shortcut> shortcuts = new List<Shortcut>();
			foreach (Connectivity.Services.ChangeOrder.ChangeOrder co in WorkListManager.Instance.ChangeOrders.Values)
			{
				var s = new Shortcut(new COMaster(), new ChangeOrderExplorerObject(co));
				// The node text is the order's name followed by its approval deadline as a short
				// date, placed by the resource format string.
				s.Name = co.Name + string.Format(Resource.ECOWorklistText, 
						co.ApprovalDeadline.ToShortDateString());
				shortcuts.Add(s);
			}

			// With no change orders the tree is left empty, without the placeholder.
			if (shortcuts.Count > 0)
			{
				// Earliest deadline first: orders due on the 3rd, 1st and 2nd are listed as 1st,
				// 2nd, 3rd. List.Sort is unstable, so equal deadlines may appear in any order.
				shortcuts.Sort(new ECOApprovalDeadlineComparer());
				foreach (Shortcut shortcut in shortcuts)
				{
					var node = new TreeNode(shortcut.Name);
					node.ImageIndex = 0;
					node.Tag = shortcut;
					workView.Nodes.Add(node);
				}
			}
			m_populating = false;

			workView.EndUpdate();
        }

		/// <summary>
		/// Class that is used to sort shortcut based upon the ECO Approval Deadline
		/// </summary>
		private class ECOApprovalDeadlineComparer : IComparer<Shortcut> 
		{
			#region IComparer<Shortcut> Members

			public int Compare(Shortcut x, Shortcut y)
			{
				// The casts hold for shortcuts built in Populate; any other explorer object makes
				// Compare throw.
				ChangeOrderExplorerObject coX = (ChangeOrderExplorerObject)x.ViewContext.GetExplorerObject(false);
				ChangeOrderExplorerObject coY = (ChangeOrderExplorerObject)y.ViewContext.GetExplorerObject(false);
				return coX.ChangeOrder.ApprovalDeadline.CompareTo(coY.ChangeOrder.ApprovalDeadline);
			}

			#endregion
		}

		private void workView_HandleDestroyed(object sender, EventArgs e)
		{
			// A new delegate instance still removes the handler, because delegate equality
			// compares target and method.
			WorkListManager.Instance.Reloaded -= new System.EventHandler(OnReloadedWorklist);
			VaultExplorerAppBase.AppSignout -= new EventHandler(OnVaultSignOut);
		}
           
		private void OnReloadedWorklist(object sender, EventArgs e)
		{
			Populate();
		}

        private void OnSelectShortcut(Shortcut currentdata)
        {
            if (currentdata != null)
                currentdata.Select(null, false);
        }

		void workView_MouseDown(object sender, MouseEventArgs e)
        {
            // if we are on a valid item, then execute the command
            TreeNode currNode = workView.GetNodeAt(e.X, e.Y) as TreeNode;
            if (currNode != null)
            {
				Shortcut s = currNode.Tag as Shortcut;
				OnSelectShortcut(s);
                // The node becomes the tree's selected node after its shortcut has been selected.
                this.workView.SelectedNode = currNode;
            }
        }

		private void OnVisibleChanged(object sender, EventArgs e)
		{
			// Becoming visible reapplies fonts; becoming hidden does nothing because
			// OnStyleChanged returns early.
			OnStyleChanged(sender, e);
		}

		private void OnStyleChanged(object sender, EventArgs e)
		{
			if (!this.Visible)
				return;

			SetFont();

			this.Invalidate();
		}

		private void OnVaultSignOut(object sender, EventArgs e)
		{
			// After sign-out only the placeholder is shown until the manager next raises Reloaded.
			ResetList();
		}
	}
}
