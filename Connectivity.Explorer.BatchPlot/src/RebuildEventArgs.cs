/*
 * Carries the outcome of rebuilding a plot list to event handlers: an optional exception, whether
 * all sources failed, restriction and compliance reason lists, and the resulting print job, which
 * starts as an empty VaultPrintJob.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.BatchPlot
{
	public class RebuildEventArgs : EventArgs
	{
		private Exception m_exception;
		public bool AllSourcesFailed = false;
		public System.Collections.ArrayList RestrictionPairs = new System.Collections.ArrayList();
		public List<Connectivity.Explorer.Framework.RestrictionsDialog.IRestrictionReasonPair> ComplianceRestrictionPairs = new System.Collections.Generic.List<Connectivity.Explorer.Framework.RestrictionsDialog.IRestrictionReasonPair>();

		public VaultPrintJob PrintJob = new VaultPrintJob();
		public RebuildEventArgs(Exception e)
		{
			m_exception = e;
		}

		public RebuildEventArgs()
		{
		}

		public Exception Exception
		{
			get{ return m_exception; }
		}

		public bool Error
		{
			get{ return m_exception != null; }
		}
	}
}
