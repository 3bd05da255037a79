// Does the .dwg host's part for the add-in, unattended: loads the add-in's assemblies by path,
// shows its dialogs beside the drawing window (modeless, closed again after a look) and runs its
// commands as the host's native side calls them, signed in to the document server stand-in.
// Run: DOCSERVER_DATA=/path/store xvfb-run -a mono AutoCADHostExample.exe [folder [search text]]
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.Connectivity.WebServices;
using Autodesk.Windows;
using Connectivity.AutoCAD.Forms;
using DWGDBXEngineWrapper;
using Host = Autodesk.AutoCAD.ApplicationServices.Application;

static class Program
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    static object Call(Type type, object target, string name, params object[] args)
    {
        return type.GetMethod(name, All).Invoke(target, args);
    }

    static object Get(object target, string name)
    {
        return target.GetType().GetProperty(name, All).GetValue(target);
    }

    /// <summary> Shows a dialog beside the drawing window, lets it draw, then closes it. </summary>
    static void ShowAndClose(Form form)
    {
        Host.ShowModelessDialog(form);
        Application.DoEvents();
        form.Close();
    }

    [STAThread]
    static int Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
        string searchText = args.Length > 1 ? args[1] : string.Empty;
        string here = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        Library.ApplicationPreferences.FilePath = Path.Combine(Path.GetTempPath(), "AutoCADHostExample", "prefs.xml");
        Library.ApplicationPreferences.Load();

        // The host loads the add-in.
        Assembly addin = Assembly.LoadFrom(Path.Combine(here, "Vault.dll"));
        Assembly ribbon = Assembly.LoadFrom(Path.Combine(here, "AIRLookHelper.dll"));
        Console.WriteLine("Loaded " + addin.GetName().Name + " and " + ribbon.GetName().Name);

        // Options command: the user asks for small status icons.
        UseLargeIcons.Setting = false;
        Call(addin.GetType("CmdOptions.VaultOptions"), null, "IconSizeChanged");
        Console.WriteLine("Options: large status icons = " + Autodesk.DataManagement.Addin.Vault.Entry.Options.UseLargeStatusIcons);

        // Check-in settings, stored across sessions.
        SuppressCheckInDialog.SuppressSetting = false;
        Library.ApplicationPreferences.Save();
        using (CheckInSettingsDialog settings = new CheckInSettingsDialog(true))
        {
            settings.SelectedPublishMethod = Connectivity.AutoCAD.Forms.Controls.AbstractPublishOptionControl.PublishMethod.UseJobServer;
            ShowAndClose(settings);
            Console.WriteLine("Check-in settings: publish by " + settings.SelectedPublishMethod + ", suppress dialog = " + SuppressCheckInDialog.SuppressSetting);
        }

        // Import command: the check-in dialog with its folder browser, then the walk of the folder.
        object import = Activator.CreateInstance(addin.GetType("CmdImport.VaultImportGUI", true), true);
        CheckInFolder form = (CheckInFolder)import.GetType().GetField("Form").GetValue(import);
        form.FolderLocationText = folder;
        form.VaultLocationText = "$/Imported";
        Host.ShowModelessDialog(form);
        Timer pressOk = new Timer { Interval = 300 };
        bool vaultBrowser = false;
        pressOk.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms)
                if (open.Modal && open.AcceptButton is IButtonControl ok)
                {
                    // In the vault browser the user picks the vault's root.
                    foreach (Control tree in open.Controls)
                        if (vaultBrowser && tree is TreeView) ((TreeView)tree).SelectedNode = ((TreeView)tree).Nodes[0];
                    pressOk.Stop(); ok.PerformClick(); return;
                }
        };
        pressOk.Start();
        Call(import.GetType(), import, "checkinFolder_FolderLocationClick", form, EventArgs.Empty);
        Connection connection = ConnectionManager.LogIn("localhost", "Vault", "Administrator", "", AuthenticationFlags.Standard, null).Connection;
        Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connect(connection, null);
        vaultBrowser = true;
        pressOk.Start();
        Call(import.GetType(), import, "checkinFolder_VaultLocationClick", form, EventArgs.Empty);
        Console.WriteLine("Import: folder " + Get(import, "FolderLocation") + " -> " + Get(import, "VaultLocation"));
        form.Close();
        Type dirInfo = addin.GetType("DirInfo", true);
        Call(dirInfo, null, "Init", folder, false);
        int count = 0;
        for (string path = (string)Call(dirInfo, null, "GetFilePath"); path != ""; path = (string)Call(dirInfo, null, "GetFilePath"))
            count++;
        Console.WriteLine("Import: " + count + " of " + Call(dirInfo, null, "GetNumOfFilesNDirs") + " files and folders walked");

        // Prompts: registered with the prompt service; a muted one is answered without asking.
        ACADAddInPromptManager.AddPromptItem((int)VaacPromptList.Prompts.PROMPT_AUTO_CHECKIN_ACTIVE_FILE, ACADAddInPromptManager.Prompts.AceAutoCheckInActiveFile);
        PromptDefinition prompt = ACADAddInPromptManager.GetPromptDef((int)VaacPromptList.Prompts.PROMPT_AUTO_CHECKIN_ACTIVE_FILE);
        Console.WriteLine("Prompt " + prompt.PromptId + ": " + Library.GetAnswer(prompt, null, null));

        // File-dependency view of each drawing of the folder, with the references the drawing holds.
        string[] drawings = Directory.GetFiles(folder, "*.dwg").OrderBy(f => f).ToArray();
        ulong nextId = 1;
        foreach (string drawing in drawings)
        {
            ExampleModel root = new ExampleModel(nextId++, Path.GetFileName(drawing), null);
            foreach (string xref in ACADUtility.OpenDrawing(drawing).GetXrefPaths())
                new ExampleModel(nextId++, Path.GetFileName(xref), root);
            using (PropertyWritebackDlg view = new PropertyWritebackDlg(root))
            {
                view.FileName = root.FileName;
                Host.ShowModelessDialog(view);
                Application.DoEvents();
                Console.WriteLine("File-dependency view: " + root.FileName + " with " + root.Children.Length + " reference(s)"
                    + (root.Children.Length > 0 ? ": " + string.Join(", ", root.Children.Select(c => c.FileName)) : ""));
                view.Close();
            }
        }

        // Ribbon: a quick-access button the user hides stays hidden when the ribbon is rebuilt.
        Type qat = ribbon.GetType("QATStateMgr", true);
        object qatMgr = Call(qat, null, "Instance");
        RibbonButton button = new RibbonButton { Id = "ID_VAULT_CHECKIN" };
        Call(qat, qatMgr, "RegisterWithQATItem", button);
        button.IsVisible = false;
        RibbonButton rebuilt = new RibbonButton { Id = "ID_VAULT_CHECKIN" };
        Call(qat, qatMgr, "RegisterWithQATItem", rebuilt);
        Console.WriteLine("Quick access: Check In visible after rebuild = " + rebuilt.IsVisible);

        // File details: the panel keeps each open drawing's details form, made from the drawing's file in
        // the vault, and asks for a new one once it is stale.
        DocumentService documents = connection.WebServiceManager.DocumentService;
        Folder vaultRoot = documents.GetFolderRoot();
        List<Autodesk.Connectivity.WebServices.File> storeFiles = new[] { vaultRoot }.Concat(documents.GetFoldersByParentId(vaultRoot.Id, true) ?? new Folder[0])
            .SelectMany(f => documents.GetLatestFilesByFolderId(f.Id, false) ?? new Autodesk.Connectivity.WebServices.File[0]).ToList();
        Type panelType = addin.GetType("CShowDetailsPanel", true);
        object panel = Call(panelType, null, "Instance");
        for (int i = 0; i < drawings.Length; i++)
        {
            Autodesk.Connectivity.WebServices.File file = storeFiles.FirstOrDefault(f => string.Equals(f.Name, Path.GetFileName(drawings[i]), StringComparison.OrdinalIgnoreCase));
            if (file == null)
            {
                Console.WriteLine("File details: " + Path.GetFileName(drawings[i]) + " is not in the vault");
                continue;
            }
            long documentId = i + 1;
            object drawingForms = Call(panelType, panel, "GetDocumentSDForm", documentId);
            Call(drawingForms.GetType(), drawingForms, "ProvideDetailsForm", new Connectivity.Common.SharedLibCSharp.VaultFileDetailsForm(file));
            Console.WriteLine("File details: " + file.Name + ", version " + file.VerNum + ", master " + file.MasterId);
            Call(drawingForms.GetType(), drawingForms, "InvalidateSDForm");
            Console.WriteLine("File details: stale form, rebuild for master " + Call(panelType, panel, "TryUsingLastCurrentForm", documentId, false));
        }

        // Search command, as the native module runs it: the search window on the application's
        // connection; the name searched for is typed in and searched, and the window is closed.
        new Connectivity.Application.VaultBase.ApplicationClass("AutoCAD");
        Call(typeof(Connectivity.Application.VaultBase.ApplicationClass), Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance, "UseConnection", connection);
        Type searchCmd = addin.GetType("Vault.SearchCmdImpl", true);
        object search = Call(searchCmd, null, "GetInstance");
        Call(searchCmd, search, "ShowDialog");
        Form searchWindow = Application.OpenForms.Cast<Form>().Last();
        searchWindow.Controls.OfType<TextBox>().Single().Text = searchText;
        ((Button)searchWindow.AcceptButton).PerformClick();
        Application.DoEvents();
        ListView found = searchWindow.Controls.OfType<ListView>().Single();
        Console.WriteLine("Search \"" + searchText + "\": " + found.Items.Count + " file(s): " + string.Join(", ", found.Items.Cast<ListViewItem>().Select(item => item.Text)));
        searchWindow.Close();
        Console.WriteLine("Search window closed, command released = " + (searchCmd.GetField("m_instance").GetValue(null) == null));
        return 0;
    }

    /// <summary> A drawing and its references, as the host hands them to the file-dependency view. </summary>
    class ExampleModel : IModel
    {
        private readonly List<IModel> m_children = new List<IModel>();

        public ExampleModel(ulong fileId, string name, ExampleModel parent)
        {
            Identifier = new Id(fileId, name);
            FileName = name;
            Parent = parent;
            if (parent != null)
                parent.m_children.Add(this);
        }

        public string FileName { get; }
        public string DisplayName => FileName;
        public bool HasCheckbox => true;
        public bool Checked { get; set; } = true;
        public bool Enabled => true;
        public NodeType Type => NodeType.File;
        public Id Identifier { get; }
        public IModel[] Children => m_children.ToArray();
        public IModel Parent { get; }
        public IEnumerator ChildrenIterator => m_children.GetEnumerator();
        public string WorkingFolder => Directory.GetCurrentDirectory();
    }
}
