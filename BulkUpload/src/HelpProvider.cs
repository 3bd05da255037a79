/*
 * Supplies help for the data management framework's dialogs by passing each help ID to the shared
 * help manager. A single instance is created lazily and reused. ShowHelp first maps the login and
 * logout dialog IDs to local topics. Then, for the common message box, it uses the help context's
 * text as the topic instead. The public constants name topics for the upload screens.
 */
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Interfaces;
using Connectivity.Common;

namespace BulkUpload
{
	public class HelpProvider : ICustomHelpProvider
	{
		public const string HelpIdWelcome = "HELPID_WELCOME";

		public const string HelpIdDuplicateSearch = "ID_DUPLICATESEARCH";

		public const string HelpIdUserSettings = "ID_AUTOLOADER_USERSETTINGS";

		public const string HelpIdRedirection = "HELPID_COPYFILEREDIRECTION";

		public const string HelpIdFolderOrganization = "HELPID_VAULTFOLDERORGANIZATION";

		public const string HelpIdReport = "HELPID_AUTOLOADEREPORT";

		public const string HelpIdDataScan = "HELPID_DATASCAN";

		public const string HelpIdDataSourceSelection = "HELPID_SELECTDATASOURCE";

		public const string HelpIdSpecifyDataSubsets = "HELPID_SPECIFYDATASUBSETS";

		public const string HelpIdUpload = "HELPID_BULKUPLOADPROGRESS";

		private static HelpProvider s_instance;

		public static HelpProvider Instance()
		{
			if (s_instance == null)
			{
				s_instance = new HelpProvider();
			}
			return s_instance;
		}

		/// <summary>
		/// Every ID and context is accepted, so every request reaches ShowHelp.
		/// </summary>
		public bool CanShowHelp(string helpId, object helpContext)
		{
			return true;
		}

		public void ShowHelp(string helpId, object helpContext)
		{
			helpId = TranslateHelpId(helpId);
			// For the common message box, the context's string form replaces the ID as the topic.
			if (helpContext != null && helpId == Autodesk.DataManagement.Client.Framework.Forms.Currency.HelpIds.CommonMessageBox)
			{
				helpId = helpContext.ToString();
			}
			HelpManager.Instance.RedirectHelp(helpId, null);
		}

		public void SendF1Key()
		{
			SendKeys.Send("{F1}");
		}

		private static string TranslateHelpId(string helpId)
		{
			if (helpId == Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency.HelpIds.LoginDialog)
			{
				helpId = "ID_expvaultopenref";
			}
			else if (helpId == Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency.HelpIds.LogoutDialog)
			{
				helpId = "ID_expvaultlogoutref";
			}
			return helpId;
		}
	}
}
