using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using File = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The properties of the file versions attached to an item or change order: the file
    /// properties, plus whether each attachment is pinned to its version ("Pinned{Internal}").
    /// A handler of GetFileVersionCustomPropertyEvent can supply any value itself.
    /// </summary>
    public class PinnedFileVersionObjectTypePropertyProvider : FileVersionObjectTypePropertyProvider
    {
        public const string PinnedPropertyName = "Pinned{Internal}";

        /// <summary> Supplies a value itself; returns true when it did. </summary>
        public delegate bool GetFileVersionCustomPropertyDelegate(FileVersion fileVersion, PropertyDefinition propDef, ref object value);

        public event GetFileVersionCustomPropertyDelegate GetFileVersionCustomPropertyEvent;

        protected Dictionary<File, bool> m_pinnedFiles;

        /// <summary> Whether each attachment file is pinned to its version (the table the Pinned column shows). </summary>
        public Dictionary<File, bool> PinnedFilesHashtable
        {
            get { return m_pinnedFiles; }
        }

        public PinnedFileVersionObjectTypePropertyProvider(Dictionary<File, bool> pinnedFiles, bool supportPinning)
            : this(pinnedFiles, supportPinning, false)
        {
        }

        public PinnedFileVersionObjectTypePropertyProvider(Dictionary<File, bool> pinnedFiles, bool supportPinning, bool supportFileAssociatedItems)
            : base("PinnedFileVersion", null)
        {
            m_pinnedFiles = pinnedFiles;
            IsPinned = supportPinning;
            SupportFileAssociatedItems = supportFileAssociatedItems;
        }

        /// <summary> Whether the pin column is offered. </summary>
        public bool IsPinned { get; private set; }

        /// <summary> Whether the "ItemLinked" column (items the file is associated with) is offered. </summary>
        public bool SupportFileAssociatedItems { get; private set; }

        /// <summary> Whether the values can not be edited in the grid. </summary>
        public bool ReadOnly { get; set; }

        public override PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = base.GetPropertyValues(args);
            foreach (IExplorerObject explorerObject in args.RetrievalObjects)
            {
                FileVersionExplorerObject row = explorerObject as FileVersionExplorerObject;
                if (row == null)
                    continue;
                foreach (PropertyDefinition definition in args.Definitions)
                {
                    object value = values.GetValue(row, definition.SystemName);
                    if (GetFileVersionCustomPropertyEvent != null && GetFileVersionCustomPropertyEvent(row.FileVersion, definition, ref value))
                        values.SetValue(row, definition.SystemName, value);
                    else if (IsPinned && definition.SystemName == PinnedPropertyName && m_pinnedFiles != null && m_pinnedFiles.ContainsKey(row.FileVersion.File))
                        values.SetValue(row, definition.SystemName, m_pinnedFiles[row.FileVersion.File]);
                }
            }
            return values;
        }
    }
}
