using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BulkUpload.Model
{
    /// <summary>
    /// An Inventor project file (.ipj) among the gathered files: its workspace and library folder
    /// mappings. The file is XML in the form the host's project files take here: a Project element
    /// whose Workspace attribute is the workspace folder, and one Library element (Name, Path) per
    /// library; the vault folders of the mappings are kept in VaultPath attributes.
    /// </summary>
    public class IPJFile : SourceFile
    {
        public IPJFile(string strFullPath)
            : base(strFullPath)
        {
            Type = DocumentType.EnumTypeInventorProject;
            Workspaces = new List<Mapping>();
            Libraries = new List<Mapping>();
        }

        public List<Mapping> Workspaces { get; private set; }

        public List<Mapping> Libraries { get; private set; }

        /// <summary>Reads the mappings of the project file; a missing file leaves none.</summary>
        public void Load(string filePath)
        {
            Workspaces.Clear();
            Libraries.Clear();
            if (!System.IO.File.Exists(filePath))
                return;
            XmlDocument document = new XmlDocument();
            document.Load(filePath);
            XmlElement root = document.DocumentElement;
            if (root.HasAttribute("Workspace"))
                Workspaces.Add(new Mapping(GeneralUtils.ResourceUtil.GetString("IDS_WORKSPACE"), root.GetAttribute("Workspace"),
                    root.GetAttribute("WorkspaceVaultPath"), Mapping.MappingType.Workspace));
            foreach (XmlElement element in root.SelectNodes("Library"))
                Libraries.Add(new Mapping(element.GetAttribute("Name"), element.GetAttribute("Path"), element.GetAttribute("VaultPath"),
                    element.GetAttribute("ContentCenter") == "true" ? Mapping.MappingType.ContentCenter : Mapping.MappingType.Library));
        }

        /// <summary>Writes the mappings to the file at the path.</summary>
        public void SaveVaultProject(string filePath)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("Project");
            document.AppendChild(root);
            if (Workspaces.Count > 0)
            {
                root.SetAttribute("Workspace", Workspaces[0].PhysicalPath ?? string.Empty);
                root.SetAttribute("WorkspaceVaultPath", Workspaces[0].VaultPath ?? string.Empty);
            }
            foreach (Mapping library in Libraries)
            {
                XmlElement element = document.CreateElement("Library");
                element.SetAttribute("Name", library.Alias ?? string.Empty);
                element.SetAttribute("Path", library.PhysicalPath ?? string.Empty);
                element.SetAttribute("VaultPath", library.VaultPath ?? string.Empty);
                if (library.Type == Mapping.MappingType.ContentCenter)
                    element.SetAttribute("ContentCenter", "true");
                root.AppendChild(element);
            }
            string folder = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            document.Save(filePath);
        }
    }
}
