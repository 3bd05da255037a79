// Stand-in for the electrical host's copy-design library (AceCopyDesign.AceCDProject and
// AceOperationNode). An electrical project (.wdp) is a text file whose lines name its drawings
// relative to the project's folder (the header lines start with "+"); its .aepx beside it names them
// too. Updating a copied project repoints each drawing entry that names a node's old drawing: to the
// drawing's new file for a node that is added (copied), overwritten or updated, or back to the old
// drawing for a node that is only copied along (kept where it was). The first node is the project
// itself: its old path gives the folder the entries were relative to. A moved drawing's entry is
// repointed as an overwritten one's; a removed drawing's entry is dropped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Electrical.AceAepxPatcher;

namespace AceCopyDesign
{
    public class AceOperationNode
    {
        public enum FileOperationType
        {
            Add,
            Copy,
            Overwrite,
            UpdateProject,
            Move,
            Remove
        }

        public AceOperationNode(string oldPath, string newFileName, string newFilePath, FileOperationType operationType)
        {
            OldPath = oldPath;
            NewFileName = newFileName;
            NewFilePath = newFilePath;
            OperationType = operationType;
        }

        public string OldPath { get; private set; }

        public string NewFileName { get; private set; }

        public string NewFilePath { get; private set; }

        public FileOperationType OperationType { get; private set; }
    }

    public class AceCDProject
    {
        public enum Error
        {
            None = 0,
            kNoError = None,
            ProjectNotFound,
            Failed
        }

        /// <summary> Repoints the drawing entries of the project at the path (see the file's header). </summary>
        public Error UpdateProject(string projectPath, AceOperationNode[] nodes)
        {
            if (!File.Exists(projectPath))
                return Error.ProjectNotFound;
            if (nodes == null || nodes.Length == 0)
                return Error.None;
            try
            {
                string oldFolder = Path.GetDirectoryName(Path.GetFullPath(nodes[0].OldPath));
                string newFolder = Path.GetDirectoryName(Path.GetFullPath(projectPath));
                List<string> lines = File.ReadAllLines(projectPath).ToList();
                AepxPatcher aepx = new AepxPatcher(projectPath);
                foreach (AceOperationNode node in nodes.Skip(1))
                {
                    string target = node.OperationType == AceOperationNode.FileOperationType.Copy
                        ? node.OldPath : Path.Combine(node.NewFilePath ?? string.Empty, node.NewFileName);
                    string entry = Relative(newFolder, Path.GetFullPath(target));
                    for (int i = 0; i < lines.Count; i++)
                    {
                        if (lines[i].StartsWith("+") || lines[i].Trim().Length == 0)
                            continue;
                        string named = Path.GetFullPath(Path.Combine(oldFolder, lines[i].Trim().Replace('\\', Path.DirectorySeparatorChar)));
                        if (string.Equals(named, Path.GetFullPath(node.OldPath), StringComparison.OrdinalIgnoreCase)
                            && node.OperationType == AceOperationNode.FileOperationType.Remove)
                            lines.RemoveAt(i--);
                        else if (string.Equals(named, Path.GetFullPath(node.OldPath), StringComparison.OrdinalIgnoreCase))
                        {
                            aepx.PatchAepxFile(lines[i].Trim(), entry, true);
                            lines[i] = entry;
                        }
                    }
                }
                File.WriteAllLines(projectPath, lines);
                return Error.None;
            }
            catch (IOException)
            {
                return Error.Failed;
            }
            catch (UnauthorizedAccessException)
            {
                return Error.Failed;
            }
        }

        /// <summary> Repoints the project's entry of the reference id: the project's lines carry no reference ids, so none matches. </summary>
        public Error UpdateProject(string projectPath, string refId, string newPath)
        {
            return File.Exists(projectPath) ? Error.Failed : Error.ProjectNotFound;
        }

        /// <summary> The path relative to the folder when it stands under it, else the full path. </summary>
        private static string Relative(string folder, string path)
        {
            string prefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? path.Substring(prefix.Length) : path;
        }
    }
}
