/*
 * A tree node implementing IModel that holds file and display names, checkbox and enabled state, a
 * node type, an Id and a working folder, plus a parent link and an ordered child list. AddChild
 * leaves the child's Parent unset, so the parent is passed to the child's constructor instead.
 */
using System;
using System.Collections;

namespace Connectivity.AutoCAD.Forms
{
	public class ViewItem:IModel
	{
		#region Construction
		/// <summary>
		/// Defaults to a checked, enabled node with a checkbox and empty names; Type and
		/// WorkingFolder keep their field defaults.
		/// </summary>
		public ViewItem(IModel parent, Id id)
		{
			this.m_id = id;
			this.HasCheckbox = true;
			this.Checked = true;
			this.Enabled = true;
			this.DisplayName = string.Empty;
			this.FileName = string.Empty;
			this.Parent = parent;
			this.m_children = new ArrayList();
		}
        
		/// <summary>
		/// Chains to the basic constructor for the child list and Checked = true, then overrides
		/// the other defaults.
		/// </summary>
		public ViewItem(IModel parent, Id id, string fileName, string displayName, bool enabled, bool checkbox, NodeType type):this(parent, id)
		{
			FileName = fileName;
			DisplayName = displayName;
			Enabled = enabled;
			HasCheckbox = checkbox;
			Type = type;
			Parent = parent;
		}
		#endregion

		#region Result properties
		public string FileName
		{
			get {return m_fileName;}
			set	{m_fileName = value;}
		}
        
		public string DisplayName
		{
			get {return m_displayName;}
			set	{m_displayName = value;}
		}

		public bool HasCheckbox
		{
			get{return m_checkbox;}
			set{m_checkbox = value;}
		}
		public bool Enabled
		{
			get{return m_enabled;}
			set{m_enabled = value;}
		}

		public NodeType Type {
			get {
				return m_type;}
			set{ m_type = value;}
		}

		public  Id Identifier 
		{
			get {return m_id;}
			set {m_id = value;}
		}
		#endregion

		#region Children Management
		public  IModel[] Children
		{
			// Returns a fresh array on each call, so changing the array does not alter the node's
			// children.
			get {return (IModel[]) m_children.ToArray(typeof(IModel));}
		}
        
		public  IEnumerator ChildrenIterator
		{
            // Enumerates the live list, so adding children while iterating makes the enumerator
            // throw.
            get { return m_children.GetEnumerator(); }
		}

		public IModel Parent
		{
			get {return m_parent;}
			set {m_parent = value;}
		}
        
		public void AddChild(ViewItem item)
		{
			m_children.Add(item);
		}
        
		/// <summary>
		/// Appends in array order and keeps duplicates; a null array throws.
		/// </summary>
		public void AddChildren(ViewItem[] items)
		{
			foreach (ViewItem item in items) 
			{
				AddChild(item);
			}
		}
		#endregion

		#region Selection 

		public bool Checked
		{
			get {return m_checked;}
			set {m_checked = value;}
		}
		#endregion

		#region Working Folder
		public string WorkingFolder
		{
			get {return m_workingFolder;}
			set {m_workingFolder = value;}
		}
		#endregion

		#region Member Variables
		private string	m_fileName;
		private string	m_displayName;
		private bool	m_checkbox;
		private bool	m_checked; 
		private bool	m_enabled;
		private NodeType	m_type;
		private Id		m_id = null;
		private ArrayList	m_children = null;
		private IModel	m_parent = null;
		private string	m_workingFolder;
		#endregion
	}
}
