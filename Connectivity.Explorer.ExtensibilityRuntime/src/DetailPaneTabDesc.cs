/*
 * Immutable pairing of an extension's detail pane tab with a licensed flag; both are fixed at
 * construction and exposed read-only.
 */
using System.Windows.Forms;

using Connectivity.Explorer.Framework;

using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.Extensibility.Framework;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	public class DetailPaneTabDesc
	{
		private Autodesk.Connectivity.Explorer.Extensibility.DetailPaneTab mDetailPaneTab;
		private bool mLicensed;

		public DetailPaneTabDesc(
			Autodesk.Connectivity.Explorer.Extensibility.DetailPaneTab detailPaneTab, 
			bool licensed)
		{
			mDetailPaneTab = detailPaneTab;
			mLicensed = licensed;
			}		
		
		public DetailPaneTab DetailPaneTab
		{
			get
			{
				return mDetailPaneTab;
			}
		}

		public bool IsLicensed
		{
			get
			{
				return mLicensed;
			}
		}
	}
}
