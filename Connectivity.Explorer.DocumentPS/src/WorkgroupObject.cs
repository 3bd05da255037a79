/*
 * Wraps a workgroup record for display and comparison: it shows the description and the database
 * server, and two wrappers count as equal when their workgroup Ids match.
 */
using System.Drawing.Design;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Autodesk.Connectivity.WebServices;

using Connectivity.Explorer.Framework;

using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;

namespace Connectivity.Explorer.DocumentPS
{
	/// <summary>
	/// Dummy pseudo property description for workgroup properties, used to display location and enable edit.
	/// </summary>
	public class WorkgroupObject
	{
		private Wkgrp m_workgroup;

		public WorkgroupObject(Wkgrp workgroup)
		{
			m_workgroup = workgroup;
		}
		
		public Wkgrp Workgroup
		{
			get { return m_workgroup; }
		}

		public override string ToString()
		{
			// If Descr is empty or equals DbServer ignoring case, only DbServer is shown; for
			// example, Descr "Main" with DbServer "srv01" gives "Main (srv01)".
			if ((string.IsNullOrEmpty(m_workgroup.Descr)) || (string.Compare(m_workgroup.DbServer, m_workgroup.Descr, true) == 0))
			{
				return m_workgroup.DbServer;
			}
			return m_workgroup.Descr + " (" + m_workgroup.DbServer + ")";
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			WorkgroupObject rs = obj as WorkgroupObject;
			if (rs == null)
			{
				return false;
			}

			// Equality uses only the workgroup Id, so wrappers of different record objects with
			// the same Id are equal.
			return (this.m_workgroup.Id == rs.Workgroup.Id);
		}

		public override int GetHashCode()
		{
			// Hashes the same Id that Equals compares, so equal wrappers produce equal hash codes.
			return m_workgroup.Id.GetHashCode();
		}
	}
}
