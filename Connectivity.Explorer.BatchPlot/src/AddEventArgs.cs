/*
 * Carries the outcome of adding files to a plot list back to event handlers. It holds an optional
 * exception, flags for why nothing could be added, restriction and compliance reason lists, and
 * the pages and sources that were created.
 */
using System;
using System.Collections.Generic;

using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.BatchPlot
{
	public class AddEventArgs : EventArgs
	{
		private Exception m_exception;
		public bool AllFilesFailed = false;
		public bool NoRelatedPlotableFilesExist = false;
		public bool NoPlotableFilesExist = false;
		public bool Cancel = false;
		public System.Collections.ArrayList RestrictionPairs = new System.Collections.ArrayList(); 
		public List<Connectivity.Explorer.Framework.RestrictionsDialog.IRestrictionReasonPair> ComplianceRestrictionPairs = new System.Collections.Generic.List<Connectivity.Explorer.Framework.RestrictionsDialog.IRestrictionReasonPair>();

		public List<Page> NewPages = new List<Page>();
		public List<PlotSource> NewSources = new List<PlotSource>();
		public AddEventArgs(Exception e)
		{
			m_exception = e;
		}

		public AddEventArgs()
		{
		}

		public Exception Exception
		{
			get{ return m_exception; }
		}

		/// <summary>
		/// True exactly when the args were built with a non-null exception; the parameterless
		/// constructor leaves it false.
		/// </summary>
		public bool Error
		{
			get{ return m_exception != null; }
		}
	}
}
