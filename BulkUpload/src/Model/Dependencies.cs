/*
 * Keeps a two-way dependency graph between source files: a forward map from each parent to its
 * child dependency records and a reverse map from each child file to its parents, which
 * AddDependency and RemoveDependency update together. Traversal helpers walk the forward map
 * recursively and stop on cycles with a visited set or a list of seen paths. RemoveDependency also
 * saves each removed edge in the DataCenter's BackUpForCircle store. ClearDependencies detaches
 * the root in the DataCenter's FileToParentFiles before emptying both maps.
 */
using System;
using System.Collections.Generic;

namespace BulkUpload.Model
{
    public class Dependencies
    {
        private Dictionary<SourceFile, List<ChildDependency>> m_ParentFileToChildDependencies = new Dictionary<SourceFile, List<ChildDependency>>();
        /// <summary>
        /// Reverse index of the forward map; a forward key with no entry here is what GetRootFile
        /// treats as the root.
        /// </summary>
        private Dictionary<SourceFile, List<SourceFile>> m_ChildFileToParentFiles = new Dictionary<SourceFile, List<SourceFile>>();
        public Dictionary<SourceFile, List<ChildDependency>> ParentFileToChildDependencies { get { return m_ParentFileToChildDependencies; } }
        public Dictionary<SourceFile, List<SourceFile>> ChildFileToParentFiles { get { return m_ChildFileToParentFiles; } }

        public Dependencies()
        {
        }

        /// <summary>
        /// Removes one parent-to-child edge from both maps, matching by FullPath with
        /// case-sensitive string comparison and removing only the first match in each list. When
        /// root is given, the edge is first recorded in BackUpForCircle under root and then parent,
        /// creating nested entries as needed; removing the same edge twice records it twice.
        /// </summary>
        public void RemoveDependency(SourceFile root, SourceFile parent, ChildDependency dep)
        {
            if (root != null)
            {
                Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>> backUpChildFileToParentFiles = BApp.BApplication.Instance.DataCenter.BackUpForCircle;
                if (!backUpChildFileToParentFiles.ContainsKey(root))
                {
                    Dictionary<SourceFile, List<ChildDependency>> targetDictionary = new Dictionary<SourceFile, List<ChildDependency>>();
                    backUpChildFileToParentFiles.Add(root, targetDictionary);
                    targetDictionary.Add(parent, new List<ChildDependency>());
                    targetDictionary[parent].Add(dep);
                }
                else
                {
                    Dictionary<SourceFile, List<ChildDependency>> targetDictionary = backUpChildFileToParentFiles[root];

                    if (!targetDictionary.ContainsKey(parent))
                    {
                        targetDictionary.Add(parent, new List<ChildDependency>());
                    }

                    targetDictionary[parent].Add(dep);
                }
            }

            // This lookup adds an empty list for a parent that has no forward entry, so an unknown
            // parent ends up with an empty entry.
            List<ChildDependency> childrenDependencies = GetImmediateChildDependencies(parent);
            if (childrenDependencies == null)
            {
                BApp.BApplication.Instance.LogFile.Log("File can't be found in DataCenter" + parent.FullPath, Logger.LogLevel.Error);
            }
            else
            {
                foreach (ChildDependency childDep in childrenDependencies)
                {
                    if (childDep.DependentFile.FullPath == dep.DependentFile.FullPath)
                    {
                        childrenDependencies.Remove(childDep);
                        // Breaking right after the removal ends the enumeration before the
                        // modified list is iterated again, which would throw.
                        break;
                    }
                }
            }

            // Unlike the forward lookup, this returns null when the child has no reverse entry and
            // creates nothing.
            List<SourceFile> immediateParentFiles = GetImmediateParents(dep.DependentFile);
                
            if (immediateParentFiles == null)
            {
                BApp.BApplication.Instance.LogFile.Log("File can't be found in DataCenter" + parent.FullPath, Logger.LogLevel.Error);
            }
            else
            {
                foreach (SourceFile immediateParentFile in immediateParentFiles)
                {
                    if (immediateParentFile.FullPath == parent.FullPath)
                    {
                        immediateParentFiles.Remove(immediateParentFile);
                        break;
                    }
                }
            }
        }

        // Returns false if the dependency already exists in both lists.
        public bool AddDependency(SourceFile parent, ChildDependency dep)
        {
            // The result is true if either map gains an entry, so re-adding an edge whose reverse
            // link is missing still restores it and reports a change.
            bool isChanged = false;
            List<ChildDependency> childrenDependencies = GetImmediateChildDependencies(parent);
            if (childrenDependencies == null)
            {
                childrenDependencies = new List<ChildDependency>();
                m_ParentFileToChildDependencies.Add(parent, childrenDependencies);
            }

            // Contains uses the objects' Equals, whereas RemoveDependency matches by FullPath, so
            // two distinct records for the same file can both be stored here.
            if (!childrenDependencies.Contains(dep))
            {
                childrenDependencies.Add(dep);
                isChanged = true;
            }

            List<SourceFile> immediateParentFiles = GetImmediateParents(dep.DependentFile);
            if (immediateParentFiles == null)
            {
                immediateParentFiles = new List<SourceFile>();
                m_ChildFileToParentFiles.Add(dep.DependentFile, immediateParentFiles);
            }
            if (!immediateParentFiles.Contains(parent))
            {
                immediateParentFiles.Add(parent);
                isChanged = true;
            }
            return isChanged;
        }

        /// <summary>
        /// Collapses a parent's dependency records to distinct child files in first-seen order;
        /// several records naming the same file yield one entry.
        /// </summary>
        public List<SourceFile> GetImmediateChildrenFile(SourceFile parent)
        {
            List<SourceFile> immediateChildrenFile = new List<SourceFile>();

            List<ChildDependency> childDependencies = GetImmediateChildDependencies(parent);
            if (childDependencies != null)
            {
                foreach (ChildDependency childDependency in childDependencies)
                {
                    if (!immediateChildrenFile.Contains(childDependency.DependentFile))
                    {
                        immediateChildrenFile.Add(childDependency.DependentFile);
                    }
                }
            }

            return immediateChildrenFile;
        }

        /// <summary>
        /// For a parent with no entry, adds and returns a new empty list, which also makes that
        /// parent a forward key that GetRootFile may pick.
        /// </summary>
        public List<ChildDependency> GetImmediateChildDependencies(SourceFile parent)
        {
            List<ChildDependency> dependencies;
            if (!m_ParentFileToChildDependencies.TryGetValue(parent, out dependencies))
            {
                dependencies = new List<ChildDependency>();
                m_ParentFileToChildDependencies.Add(parent, dependencies);
            }
            return dependencies;
        }

        /// <summary>
        /// Depth-first collection deduplicated by lower-cased FullPath; the starting parent's own
        /// path is not seeded. Example: with A-&gt;B and B-&gt;A, starting at A adds B, then A via
        /// B, then stops at B's path, so A appears in its own result. Null ref arguments are
        /// replaced with new lists, and prefilled lists exclude those paths.
        /// </summary>
        public void GetAllChildDependencies(SourceFile parent, ref List<string> childFilePathList, ref List<ChildDependency> allChildrenDependencies)
        {
            if (childFilePathList == null)
            {
                childFilePathList = new List<string>();
            }
            if (allChildrenDependencies == null)
            {
                allChildrenDependencies = new List<ChildDependency>();
            }

            List<ChildDependency> immediateChildrenDependencies = GetImmediateChildDependencies(parent);
            foreach (ChildDependency childDependency in immediateChildrenDependencies)
            {
                string childFilePath = childDependency.DependentFile.FullPath.ToLower();
                if (!childFilePathList.Contains(childFilePath))
                {
                    childFilePathList.Add(childFilePath);
                    allChildrenDependencies.Add(childDependency);
                    GetAllChildDependencies(childDependency.DependentFile, ref childFilePathList, ref allChildrenDependencies);
                }
            }
        }

        public List<SourceFile> GetAllChildrenFile(SourceFile parent)
        {
            return GetAllChildrenFile(parent, new HashSet<SourceFile>());
        }

        /// <summary>
        /// Returns direct children first, then deeper descendants not yet listed; a child already
        /// visited is still listed but not expanded. Example: with A-&gt;B, A-&gt;C and B-&gt;C, A
        /// yields [B, C], with C expanded under B and skipped when reached again from A.
        /// </summary>
        private List<SourceFile> GetAllChildrenFile(SourceFile parent, HashSet<SourceFile> visited)
        {
            visited.Add(parent);
            List<SourceFile> immediateChildFileList = GetImmediateChildrenFile(parent);
            List<SourceFile> allChildFileList = new List<SourceFile>();

            allChildFileList.AddRange(immediateChildFileList);

            foreach (SourceFile childfile in immediateChildFileList)
            {
                if (!visited.Add(childfile))
                {
                    continue;
                }
                List<SourceFile> nextLevelChildfiles = GetAllChildrenFile(childfile, visited);
                foreach (SourceFile childfile1 in nextLevelChildfiles)
                {
                    if (!allChildFileList.Contains(childfile1))
                    {
                        allChildFileList.Add(childfile1);
                    }
                }
            }
            return allChildFileList;
        }

        /// <summary>
        /// Returns null, not an empty list, for a file that is no one's child.
        /// </summary>
        public List<SourceFile> GetImmediateParents(SourceFile file)
        {
            List<SourceFile> parentFiles = null;
            m_ChildFileToParentFiles.TryGetValue(file, out parentFiles);
            return parentFiles;
        }

        /// <summary>
        /// The root is found before the maps are cleared because GetRootFile reads them. For each
        /// immediate child of the root, its FileToParentFiles entry is dropped when it holds at
        /// most one parent, otherwise only the root is removed from it; deeper descendants are not
        /// touched.
        /// </summary>
        public void ClearDependencies()
        {
            SourceFile root = GetRootFile();
            if (root != null)
            {
                List<ChildDependency> childrenDependencies = GetImmediateChildDependencies(root);
                DataCenter dc = BApp.BApplication.Instance.DataCenter;
                foreach (ChildDependency dep in childrenDependencies)
                {
                    List<SourceFile> parentFiles = null;
                    if (dc.FileToParentFiles.TryGetValue(dep.DependentFile, out parentFiles))
                    {
                        if (parentFiles.Count <= 1)
                        {
                            dc.FileToParentFiles.Remove(dep.DependentFile);
                        }
                        else
                        {
                            parentFiles.Remove(root);
                        }
                    }
                }
            }

            m_ChildFileToParentFiles.Clear();
            m_ParentFileToChildDependencies.Clear();
        }

        /// <summary>
        /// Returns the first forward key, in dictionary enumeration order, that has no reverse
        /// entry, or null when the map is empty or every key has parents.
        /// </summary>
        public SourceFile GetRootFile()
        {
            SourceFile result = null;
            foreach (SourceFile file in m_ParentFileToChildDependencies.Keys)
            {
                if (!m_ChildFileToParentFiles.ContainsKey(file))
                {
                    result = file;
                    break;
                }
            }
            return result;
        }
    }
}
