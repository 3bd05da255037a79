/*
 * Hands out Vault Data Standard dialogs for creating and editing files, folders and custom
 * objects, shows an about box, and opens a folder picker. Host application types are reached by
 * reflection over the assemblies already loaded into the AppDomain and driven through dynamic
 * calls. The static constructor runs once, before the class is first used, and caches the explorer
 * form and a refresh command found by name. If a required assembly is not loaded, First throws,
 * which inside the static constructor surfaces as a TypeInitializationException on first use.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using Autodesk.Connectivity.WebServices;
using Common;
using CreateObject;
using CreateObject.Dialogs.FileDialogs;
using CreateObject.Dialogs.FolderDialogs;
using CreateObject.Dialogs.ObjectDialogs;

namespace myMenu
{
	public class MyViewCommands
	{
		private static readonly Assembly Reference;
		/// <summary>
		/// Held as dynamic because the types behind these objects are only known at run time
		/// through reflection.
		/// </summary>
		private static dynamic _explorerForm;
		/// <summary>
		/// ExecuteRefresh skips the call when this is null, so a missing command leaves refreshes
		/// as no-ops.
		/// </summary>
		private static dynamic _refresh;

		static MyViewCommands()
		{
			Reference = typeof(MyViewCommands).Assembly;
			GetRefreshCmd();
		}

		public CreateFileDialog GetCreateDialog(long parentFolder)
		{
			return new CreateFileDialog(parentFolder);
		}

		[Obsolete]
		public EditFileDialog GetEditDialog(long parentFolder, long masterId)
		{
			return new EditFileDialog(parentFolder, masterId);
		}

		/// <summary>
		/// Passes null for the parent folder, so callers only need the master id.
		/// </summary>
		public EditFileDialog GetEditDialog(long masterId)
		{
			return new EditFileDialog(null, masterId);
		}

		public CreateFolderDialog GetCreateFolderDialog(long parentFolder)
		{
			return new CreateFolderDialog(parentFolder);
		}

		[Obsolete]
		public EditFolderDialog GetEditFolderDialog(long parentFolder, long folderId)
		{
			return new EditFolderDialog(parentFolder, folderId);
		}

		public EditFolderDialog GetEditFolderDialog(long folderId)
		{
			return new EditFolderDialog(null, folderId);
		}

		public CreateCustomObjectDialog GetCreateCustomObjectDialog(long entityId)
		{
			return new CreateCustomObjectDialog(entityId);
		}

		public EditCustomObjectDialog GetEditCustomObjectDialog(long entityId)
		{
			return new EditCustomObjectDialog(entityId);
		}

		public void ShowAboutDialog()
		{
			string about = "Autodesk Vault Data Standard 2024\r\n";
			string ver = "Build " + Reference.GetName().Version + "\r\n";
			string address = "";
			var messageService = ServiceLocator.Instance.Get<IMessageBoxService>();
			messageService.ShowMessage(about + ver + address, "DataStandard");
		}

		public Tuple<DialogResult, Folder> SelectFolder()
		{
			// Matches by name prefix, so the first loaded assembly whose name starts with this
			// text is used.
			Assembly framwork = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name.StartsWith("Connectivity.Explorer.Document.Objects"));
			var t = framwork.GetType("Connectivity.Explorer.Document.SelectFolderDialog");
			dynamic folderDiaInstance = Activator.CreateInstance(t);
			// ShowDialog returns through dynamic dispatch, so its result is cast back to
			// DialogResult.
			DialogResult diaRes = (DialogResult)folderDiaInstance.ShowDialog();
			Folder folder = null;
			// The folder is read only on OK; any other result returns null as the folder in the
			// tuple.
			if (diaRes == DialogResult.OK)
				folder = folderDiaInstance.SelectedFolder.ServerState;

			return Tuple.Create(diaRes, folder);
		}

		private static void ExecuteRefresh()
		{
			if (_refresh != null)
				_refresh.Execute();
		}

		private static void GetRefreshCmd()
		{
			Assembly framwork = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name.StartsWith("Connectivity.Explorer.Framework"));
			var t = framwork.GetType("Connectivity.Explorer.Framework.ExplorerApp");
			var props = t.GetProperties();
			var appProp = t.GetProperties().FirstOrDefault(a => a.Name == "Application");
			// The property is static, so it is read with a null target.
			dynamic app = appProp.GetValue(null, null);
			// The command is looked up by its name on the explorer form's command manager and kept
			// for ExecuteRefresh.
			_refresh = app.ExplorerForm.CommandManager.FindExplorerCommand("QuickWorkSpaceSync");
			_explorerForm = app.ExplorerForm;
		}


		/// <summary>
		/// Creates an entity-selection settings object and calls SelectEntity on it, passing the
		/// current connection and a second, separately created settings instance.
		/// </summary>
		private static void GetSelectEntityWrapper()
		{
			Assembly framwork = AppDomain.CurrentDomain.GetAssemblies()
				.First(a => a.GetName().Name.StartsWith("Autodesk.DataManagement.Client.Framework.Vault.Forms"));
			var t = framwork.GetType("Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings.SelectEntitySettings");
			dynamic cer = Activator.CreateInstance(t);

			dynamic connectionManager = GetConnectionManager();
			dynamic selectedEntitySettings = GetSelectedEntitySettings();

			cer.SelectEntity(connectionManager, selectedEntitySettings);
		}

		private static dynamic GetConnectionManager()
		{
			Assembly framwork = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name.StartsWith("Con" +
				"nectivity.Application.VaultBase"));
			var t = framwork.GetType("Connectivity.Application.VaultBase.ConnectionManager");
			var props = t.GetProperties();
			// Reads the static Instance property with a null target, then returns that instance's
			// Connection.
			dynamic connectionInstanceProp = t.GetProperties().FirstOrDefault(a => a.Name == "Instance");
			var connectionInstance = connectionInstanceProp.GetValue(null, null);
			return connectionInstance.Connection;
		}

		private static dynamic GetSelectedEntitySettings()
		{
			Assembly framwork = AppDomain.CurrentDomain.GetAssemblies()
				.First(a => a.GetName().Name.StartsWith("Autodesk.DataManagement.Client.Framework.Vault.Forms"));
			var t = framwork.GetType("Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings.SelectEntitySettings");
			// Creates a fresh settings object on every call; nothing is cached.
			return Activator.CreateInstance(t);
		}
	}

}
