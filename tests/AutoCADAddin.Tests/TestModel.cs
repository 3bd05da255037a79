/*
 * Builds an in-memory tree node for the file-dependency view. The constructor adds each node to
 * its parent's child list, so parents must be built first, and Children hands out a new array on
 * each call. Every node shows a checkbox whose state can be set freely, and all nodes share one
 * fixed working folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Connectivity.AutoCAD.Forms;

namespace AutoCADAddin.Tests
{
    /// <summary> A file tree as the add-in hands it to the file-dependency view. </summary>
    class TestModel : IModel
    {
        private readonly List<IModel> m_children = new List<IModel>();

        public TestModel(ulong fileId, string name, NodeType type, TestModel parent = null, bool enabled = true)
        {
            Identifier = new Id(fileId, name);
            FileName = name;
            Type = type;
            Enabled = enabled;
            Parent = parent;
            if (parent != null)
                parent.m_children.Add(this);
        }

        public string FileName { get; }
        public string DisplayName => FileName;
        public bool HasCheckbox => true;
        public bool Checked { get; set; }
        public bool Enabled { get; }
        public NodeType Type { get; }
        public Id Identifier { get; }
        public IModel[] Children => m_children.ToArray();
        public IModel Parent { get; }
        public IEnumerator ChildrenIterator => m_children.GetEnumerator();
        public string WorkingFolder => "C:\\Work";
    }
}
