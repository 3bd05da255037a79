// Stand-in for the native file-reference-manager library (FRMx): a host project file. The host's
// own project format is not rebuilt; a project here is a small XML file whose paths are taken
// relative to the project's folder:
//   <Project Workspace="Workspace">
//     <Library Name="Content" Path="Libraries/Content" />
//   </Project>
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

public class FRMxProject
{
    public string Workspace;
    public List<KeyValuePair<string, string>> Libraries = new List<KeyValuePair<string, string>>();

    /// <summary>Reads a project file; throws when it is missing or not a project.</summary>
    public static FRMxProject Load(string fullFileName)
    {
        XElement root = XDocument.Load(fullFileName).Root;
        if (root.Name != "Project")
            throw new InvalidDataException("Not a project file: " + fullFileName);
        string folder = Path.GetDirectoryName(Path.GetFullPath(fullFileName));
        FRMxProject project = new FRMxProject();
        string workspace = (string)root.Attribute("Workspace");
        if (!string.IsNullOrEmpty(workspace))
            project.Workspace = Path.GetFullPath(Path.Combine(folder, workspace));
        foreach (XElement library in root.Elements("Library"))
        {
            project.Libraries.Add(new KeyValuePair<string, string>((string)library.Attribute("Name"),
                Path.GetFullPath(Path.Combine(folder, (string)library.Attribute("Path")))));
        }
        return project;
    }
}
