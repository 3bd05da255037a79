using System;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The layout of the document grids. Every one that is built is announced through
    /// GridStateConstructed, so plug-ins can add the settings of their own columns.
    /// </summary>
    public class BaseGridState : GridState
    {
        /// <summary> Raised for each document grid state when it has been built. </summary>
        public static event EventHandler GridStateConstructed;

        /// <summary> The tool tip of a cell that shows that a file has attachments. </summary>
        public static string GridHasAttachmentsToolTip
        {
            get { return "This file has attachments."; }
        }

        public BaseGridState()
        {
            GridStateConstructed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary> Gives the columns that have a fixed width that width. </summary>
        protected void SetDefaultColumnProperties()
        {
            foreach (GridColumnData column in Columns)
            {
                ColumnMetaData metaData = ColumnSetupInfo[column.PropertyKey] as ColumnMetaData;
                if (metaData != null && metaData.FixedWidth > 0)
                    column.Width = metaData.FixedWidth;
            }
        }

        /// <summary> Adds the default columns of a file grid. </summary>
        protected void AddFileColumns()
        {
            Columns.Add("File!VaultStatus");
            Columns.Add("ClientFileName");
            Columns.Add("VersionNumber");
            Columns.Add("CheckInDate");
            Columns.Add("CreateUserName");
            Columns.Add("Comment");
        }
    }

    /// <summary> The layout of a folder's contents. </summary>
    public class FolderViewGridState : BaseGridState
    {
        public static event EventHandler GridStateReset;

        public override void Reset()
        {
            base.Reset();
            AddFileColumns();
            SetDefaultColumnProperties();
            GridStateReset?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary> The layout of a list of files. </summary>
    public class FileViewGridState : BaseGridState
    {
        public static event EventHandler GridStateReset;

        public override void Reset()
        {
            base.Reset();
            AddFileColumns();
            SetDefaultColumnProperties();
            GridStateReset?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary> The layout of a file's versions (history). </summary>
    public class FileVersionGridState : BaseGridState
    {
        public static event EventHandler GridStateReset;

        public override void Reset()
        {
            base.Reset();
            AddFileColumns();
            SetDefaultColumnProperties();
            GridStateReset?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary> The layout of the results of a file search. </summary>
    public class AdvancedFileSearchGridState : BaseGridState
    {
        public static event EventHandler GridStateReset;

        public override void Reset()
        {
            base.Reset();
            AddFileColumns();
            SetDefaultColumnProperties();
            GridStateReset?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary> The layout of the results of a search over every kind of object. </summary>
    public class AdvancedAnySearchGridState : BaseGridState
    {
        public static event EventHandler GridStateReset;

        private static readonly System.Collections.Hashtable s_stockMetaData = new System.Collections.Hashtable();

        /// <summary> Column metadata a plug-in gives its properties in search results (null keys and metadata are ignored). </summary>
        public static void AddStockMetaData(object key, GridState.ColumnMetaData metaData)
        {
            if (key != null && metaData != null)
                s_stockMetaData[key] = metaData;
        }

        public override void Reset()
        {
            base.Reset();
            foreach (System.Collections.DictionaryEntry entry in s_stockMetaData)
            {
                if (!ColumnSetupInfo.ContainsKey(entry.Key))
                    ColumnSetupInfo.Add(entry.Key, entry.Value);
            }
            Columns.Add("EntityIcon");
            Columns.Add("Name");
            Columns.Add("EntityType");
            Columns.Add("CreateUserName");
            SetDefaultColumnProperties();
            GridStateReset?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary> The layout of the files attached to a change order, pinned to their versions. </summary>
    public class PinnedCOFileAttachmentsGridState : BaseGridState
    {
        public static event EventHandler GridStateReset;

        public override void Reset()
        {
            base.Reset();
            AddFileColumns();
            SetDefaultColumnProperties();
            GridStateReset?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary> The layout of the files attached to a change order that follow the latest version. </summary>
    public class NonPinnedCOFileAttachmentsGridState : BaseGridState
    {
        public static event EventHandler GridStateReset;

        public override void Reset()
        {
            base.Reset();
            AddFileColumns();
            SetDefaultColumnProperties();
            GridStateReset?.Invoke(this, EventArgs.Empty);
        }
    }
}
