using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Connectivity.Request.Runtime;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document.ViewModel
{
    using PluginOperationNode = Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode;

    /// <summary> What kind of object a pack-and-go packages. </summary>
    public enum PackedObjectType
    {
        File,
        Folder,
        Item,
        ChangeOrder,
    }

    /// <summary> The form of the package: a folder of files, a ZIP file, or a DWF / DWFx visualization package. </summary>
    public enum PackageEnum
    {
        Directory,
        ZIP,
        DWF,
        DWFX,
        Folder = Directory,
        DWFx = DWFX,
    }

    /// <summary> Shows the source's settings; Cancel stops the pack-and-go. </summary>
    public delegate DialogResult SettingsButtonClickedDelegate();

    /// <summary> Tells the source which entry of its "to get" list was chosen (-1: none, the first). </summary>
    public delegate void ToGetValueChangedDelegate(int selectedIndex);

    /// <summary> A pack-and-go source: what the command's dialog shows and the files it packages. </summary>
    public interface IPackAndGo
    {
        string DisplayTitle { get; }

        string ToGetText { get; }

        string DefaultPackageName { get; }

        bool IsSettingsButtonVisible { get; }

        List<string> ToGetContents();

        SettingsButtonClickedDelegate GetSettingsButtonClickedMethod();

        ToGetValueChangedDelegate GetToGetValueChangedMethod();

        /// <summary> Copies the source's files into a package folder under the target folder; returns the files written. </summary>
        List<string> PackTo(string targetFolder);
    }

    /// <summary>
    /// The shared part of the pack-and-go sources: the package settings, and the packing itself
    /// (every file the source names, downloaded under its vault path into the package folder).
    /// </summary>
    public abstract class CommonPackAndGo : IPackAndGo
    {
        protected CommonPackAndGo()
        {
            PackageType = PackageEnum.Directory;
            CurrentRelationshipConfig = new RelationshipConfiguration(RelationshipOptions.None);
        }

        public PackedObjectType PackedObjectType { get; protected set; }

        /// <summary> Whether more than one object is packaged. </summary>
        public bool IsMultiSelected { get; protected set; }

        public PackageEnum PackageType { get; set; }

        /// <summary> The relationship settings the last GetDependents ran with. </summary>
        public RelationshipConfiguration CurrentRelationshipConfig { get; set; }

        public virtual string DisplayTitle
        {
            get { return "Pack and Go"; }
        }

        public virtual string ToGetText
        {
            get { return "Version to get:"; }
        }

        public virtual string DefaultPackageName
        {
            get { return "Package"; }
        }

        public virtual bool IsSettingsButtonVisible
        {
            get { return false; }
        }

        public virtual bool IsIncludeDependentsButtonVisible
        {
            get { return true; }
        }

        /// <summary> Whether the files are taken by revision. </summary>
        protected virtual bool GetRevisionSupported()
        {
            return true;
        }

        /// <summary> The project file of a file; none by default. </summary>
        public virtual File GetProjectForFile(File file)
        {
            return null;
        }

        /// <summary> The base choice: the latest versions. </summary>
        public virtual List<string> ToGetContents()
        {
            return new List<string> { "Latest" };
        }

        public virtual SettingsButtonClickedDelegate GetSettingsButtonClickedMethod()
        {
            return null;
        }

        public virtual ToGetValueChangedDelegate GetToGetValueChangedMethod()
        {
            return null;
        }

        /// <summary> The file nodes to package: all found, those the package keeps, and the project files among them. </summary>
        public abstract void GetDependents(bool getLatest, bool releasedBiased, bool isRevisionSupported,
            RelationshipConfiguration relationshipConfig,
            out List<PluginOperationNode> unfilteredList,
            out List<PluginOperationNode> filteredList,
            out List<PluginOperationNode> projectFileOpNodes);

        /// <summary>
        /// Packs with the first "to get" choice: the kept files are downloaded under their vault
        /// paths into targetFolder\DefaultPackageName.
        /// </summary>
        public List<string> PackTo(string targetFolder)
        {
            ToGetContents();
            ToGetValueChangedDelegate toGetChanged = GetToGetValueChangedMethod();
            if (toGetChanged != null)
                toGetChanged(-1);

            List<PluginOperationNode> unfiltered, filtered, projectFiles;
            GetDependents(true, false, GetRevisionSupported(), CurrentRelationshipConfig, out unfiltered, out filtered, out projectFiles);

            string packageFolder = Path.Combine(targetFolder, DefaultPackageName);
            RequestContext rContext = new RequestContext();
            List<string> written = new List<string>();
            foreach (PluginOperationNode node in filtered)
            {
                node.SetLocalRootDir(rContext, packageFolder);
                string localPath = node.LocalPath;
                Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                if (RequestWrapper.DownloadFileVersionRequestWrapper(node.FileVersion, localPath, VaultUtils.CommandMultiSiteSyncProvider))
                    written.Add(localPath);
            }
            return written;
        }
    }
}
