/*
 * Shows one IModel hierarchy in two interchangeable views, a tree and a list, hosted in a panel
 * and chosen by two button-style radio buttons. The views are created on Load at run time, each
 * tied to its button through the button's Tag, and the tree is shown first. Switching views calls
 * ActivateView with the control's own NodeStateChanged handler detached. A view's NodeStateChanged
 * writes check states into the model: the tree sets one model by identifier, and the list sets
 * every model in the same file. ModelChanged tells views about outside model changes, and a static
 * table maps node types to image list indices.
 */
using System;
using System.ComponentModel;
using Connectivity.Common.Windows;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.AutoCAD.Forms
{
    public class HierarchyViewControl : UserControl
    {   
        #region Windows Forms Designer Code

        #region Win Designer Members
        private System.Windows.Forms.RadioButton m_displayTreeButton;
        private System.Windows.Forms.RadioButton m_displayListButton;
        private System.Windows.Forms.Panel m_viewPanel;
        public HierarchyTreeView m_treeView;
        private HierarchyListView m_listView;
        /// <summary>
        /// The view currently visible in the panel, or null before the first one is shown.
        /// </summary>
        private NodeControl m_currentView;
        private System.Windows.Forms.ImageList m_imageList;
        private System.ComponentModel.IContainer components;
        #endregion // Win Designer Members

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HierarchyViewControl));
            this.m_displayTreeButton = new System.Windows.Forms.RadioButton();
            this.m_displayListButton = new System.Windows.Forms.RadioButton();
            this.m_viewPanel = new System.Windows.Forms.Panel();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_displayTreeButton
            // 
            this.m_displayTreeButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_displayTreeButton.Image = ((System.Drawing.Image)(resources.GetObject("m_displayTreeButton.Image")));
            this.m_displayTreeButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_displayTreeButton.Location = new System.Drawing.Point(0, 0);
            this.m_displayTreeButton.Name = "m_displayTreeButton";
            this.m_displayTreeButton.Size = new System.Drawing.Size(23, 23);
            this.m_displayTreeButton.TabIndex = 7;
            this.m_displayTreeButton.Click += new System.EventHandler(this.m_displayTreeButton_Click);
            // 
            // m_displayListButton
            // 
            this.m_displayListButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_displayListButton.Image = ((System.Drawing.Image)(resources.GetObject("m_displayListButton.Image")));
            this.m_displayListButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_displayListButton.Location = new System.Drawing.Point(24, 0);
            this.m_displayListButton.Name = "m_displayListButton";
            this.m_displayListButton.Size = new System.Drawing.Size(23, 23);
            this.m_displayListButton.TabIndex = 8;
            this.m_displayListButton.Click += new System.EventHandler(this.m_displayListButton_Click);
            // 
            // m_viewPanel
            // 
            this.m_viewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_viewPanel.BackColor = System.Drawing.SystemColors.Control;
            this.m_viewPanel.Location = new System.Drawing.Point(0, 24);
            this.m_viewPanel.Name = "m_viewPanel";
            this.m_viewPanel.Size = new System.Drawing.Size(424, 200);
            this.m_viewPanel.TabIndex = 9;
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "");
            this.m_imageList.Images.SetKeyName(1, "");
            this.m_imageList.Images.SetKeyName(2, "");
            this.m_imageList.Images.SetKeyName(3, "");
            // 
            // HierarchyViewControl
            // 
            this.Controls.Add(this.m_viewPanel);
            this.Controls.Add(this.m_displayListButton);
            this.Controls.Add(this.m_displayTreeButton);
            this.Name = "HierarchyViewControl";
            this.Size = new System.Drawing.Size(424, 240);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);

        }
        #endregion //Component Designer generated code
        #endregion //Windows Forms Designer Code


        /// <summary>
        /// Adds a view to the panel hidden and filling it. The button's Tag holds the view, which
        /// is how ViewButtonClick finds what to show.
        /// </summary>
        public void AddView(Control viewButton, Control viewControl)
        {
            SuspendLayout();

            viewControl.Dock = DockStyle.Fill;
            viewControl.Visible = false;
            m_viewPanel.Controls.Add(viewControl);

            viewButton.Tag = viewControl;
            // The designer also wires each built-in button's Click to a handler that calls
            // ViewButtonClick. The second call finds the view already current and does nothing.
            viewButton.Click += new System.EventHandler(ViewButtonClick);

            ResumeLayout(false);
        }

        #region Event Processing
        private void OnLoad(object sender, System.EventArgs e)
        {
            if(!DesignMode)
            {   
                // Views are created here rather than in the designer code because
                // HierarchyTreeView needs this owner and reads its ImageList.
                m_treeView = new HierarchyTreeView(this);
                AddView(m_displayTreeButton, m_treeView);
                
                m_listView = new HierarchyListView(this);
                AddView(m_displayListButton, m_listView);

                m_treeView.NodeStateChanged += new NodeControl.NodeStateChangedHandler(OnControlNodeStateChanged);
                m_listView.NodeStateChanged += new NodeControl.NodeStateChangedHandler(OnControlNodeStateChanged);

                ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HierarchyViewControl));
                m_toolTip.SetToolTip( m_displayTreeButton, resources.GetString( "m_displayTreeButton.TooltipText" ));
                m_toolTip.SetToolTip( m_displayListButton, resources.GetString( "m_displayListButton.TooltipText" ));

                // Shows the tree view first, which also builds its nodes.
                LoadDefautlView();

            }
        }

        private void m_displayTreeButton_Click(object sender, System.EventArgs e)
        {
            ViewButtonClick(sender, e);
        }

        private void m_displayListButton_Click(object sender, System.EventArgs e)
        {
            ViewButtonClick(sender, e);
        }

        /// <summary>
        /// Shows the view tied to the clicked button, hides the previous one, and activates the new
        /// one. Clicking the current view's button changes nothing.
        /// </summary>
        private void ViewButtonClick(object sender, System.EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null)
            {
                NodeControl viewControl = radioButton.Tag as NodeControl;
                if (viewControl != null && m_currentView != viewControl)
                {
                    if (m_currentView != null)
                        m_currentView.Visible = false;

                    viewControl.Visible = true;

                    m_currentView = viewControl;

                    // The state-change handler is detached while the view activates, because
                    // refreshing check marks raises the view's own check events. Those would
                    // otherwise be written back into the model as user changes.
                    if(m_currentView == m_listView) 
                         m_listView.NodeStateChanged -= new NodeControl.NodeStateChangedHandler(OnControlNodeStateChanged);

                    if(m_currentView == m_treeView) 
                        m_treeView.NodeStateChanged -= new NodeControl.NodeStateChangedHandler(OnControlNodeStateChanged);

                    m_currentView.ActivateView();

                    if(m_currentView == m_listView) 
                         m_listView.NodeStateChanged += new NodeControl.NodeStateChangedHandler(OnControlNodeStateChanged);

                    if(m_currentView == m_treeView) 
                         m_treeView.NodeStateChanged += new NodeControl.NodeStateChangedHandler(OnControlNodeStateChanged);
                }
            }
        }

        /// <summary>
        /// The button is checked explicitly because ViewButtonClick does not change button state.
        /// With no current view yet, it makes the tree visible and activates it.
        /// </summary>
        private void LoadDefautlView()
        {
            m_displayTreeButton.Checked = true;
            ViewButtonClick(m_displayTreeButton, new System.EventArgs());
        }


        #region Properties
        public ImageList ImageList
        {
            get{ return m_imageList; }
        }
        #endregion //Properties

        #endregion //Event Processing
     
        #region Model Passing and Linking
        /// <summary>
        /// Raised by OnModelChanged. HierarchyTreeView subscribes to it to re-sync its check marks.
        /// </summary>
        public event ModelChangedHandlder ModelChanged;

        public delegate void ModelChangedHandlder(IEnumerator models, EventArgs e);

        /// <summary>
        /// This is the model that fed both of our views.
        /// </summary>
        public IModel Model
        {
            // Setting the model raises no event, so views only pick up a new model when
            // ActivateView runs.
            get{ return m_model; }
            set{ m_model = value; }
        }

        /// <summary>
        /// Event handler that is notified when a NodeControl wants to notify of a model state change.
        /// </summary>
        /// <param name="sender">NodeControl whose node state has changed</param>
        /// <param name="e">model and its new checked state</param>
        private void OnControlNodeStateChanged(object sender, NodeStateChangedEventArgs e)
        {
            // The tree reports a single model, so exactly one model, found by identifier, is
            // updated.
            if(sender is HierarchyTreeView)
            {
                IModel changedModel = FindModel(m_model, e.Model.Identifier);
                changedModel.Checked = e.Checked;
            }

            if(sender is HierarchyListView)
            {
                //In case of the listview, we will get all models coresponding to this fileId
                ArrayList changedModels = FindModelsByFileId(m_model, e.Model.Identifier);
                foreach(IModel model in changedModels)
                {    
                    model.Checked = e.Checked;               
                }
            }

                      

        }

        /// <summary>
        /// Finds the model based on the the Id... recurses through the children nodes
        /// </summary>
        /// <param name="model">Model to look through</param>
        /// <param name="identifier">Id to search for</param>
        /// <returns>IModel interface found, or null if not found</returns>
        private IModel FindModel(IModel model, Id identifier)
        {
            IModel found = null;

            if(model.Identifier.Equals(identifier))
                found = model;
            else
            {
                IEnumerator children = model.ChildrenIterator;
                while(children.MoveNext() && found == null)
                    found = FindModel((IModel)children.Current, identifier);
            }

            return found;
        }

        /// <summary>
        /// Collects models in the same file as the identifier. A matching model is added without
        /// searching its children. For example, a root whose children are A (matching) and B (not
        /// matching, with a matching child C) yields [A, C].
        /// </summary>
        private ArrayList FindModelsByFileId(IModel model, Id identifier)
        {
            ArrayList foundModels = new ArrayList();

            if(model.Identifier.SameFile(identifier))
                foundModels.Add(model);
            else
            {
                IEnumerator children = model.ChildrenIterator;
                while(children.MoveNext())
                    foundModels.AddRange(FindModelsByFileId((IModel)children.Current, identifier));
            }

            return foundModels;
        }

        /// <summary>
        /// Notify all listeners of the overall ModelChanged event
        /// </summary>
        /// <param name="models">list of models that have changed</param>
        protected void OnModelChanged(IEnumerator models)
        {
            if(ModelChanged != null)
                ModelChanged(models, new EventArgs());
        }

        #endregion//Model Passing and Linking

        #region Private Helper Methods
        /// <summary>
        /// Looks up the image index for a node type. A type missing from the table unboxes null and
        /// throws.
        /// </summary>
        public static int GetImageIndex(NodeType nodeType)
        {
            return (int)m_mapNodeTypeToImageIndex[nodeType];
        }        
        #endregion  // Private Members

        #region Member
        private static Hashtable m_mapNodeTypeToImageIndex;
        private System.Windows.Forms.ToolTip m_toolTip;
        #endregion //Member

        /// <summary>
        /// Fills the node type table once, before any instance or GetImageIndex call can read it.
        /// Folder maps to 0, File to 1, Assembly to 2 and Part to 3, matching the image list slots.
        /// </summary>
        static HierarchyViewControl()
        {
            m_mapNodeTypeToImageIndex = new Hashtable();
            m_mapNodeTypeToImageIndex.Add(NodeType.Folder, 0);
            m_mapNodeTypeToImageIndex.Add(NodeType.File,1);
            m_mapNodeTypeToImageIndex.Add(NodeType.Assembly,2);
            m_mapNodeTypeToImageIndex.Add(NodeType.Part,3);
        }

        #region Constructors and Destructors
        public HierarchyViewControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Replaces the File slot (index 1) with the small system icon for the .dwg extension,
            // so file nodes in both views show that icon.
            System.Drawing.Icon icon = Api.GetSmallIconForFileExtension(".dwg");
            m_imageList.Images[GetImageIndex(NodeType.File)] = icon.ToBitmap();
        }
        #endregion //Constructors and Destructors

        private IModel m_model;
    }
}
