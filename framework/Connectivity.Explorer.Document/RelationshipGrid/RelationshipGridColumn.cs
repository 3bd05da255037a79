using System;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary>Called after the user changed a column's value in the row of the given entity version.</summary>
    public delegate void ColumnValueChangedCallback(long entityVersionId);

    /// <summary>
    /// An extra column of the file relationship grid: its look (set by the subclass in its
    /// constructor) and, per entity, its value, whether it can be edited and whether it changed.
    /// </summary>
    public abstract class RelationshipGridColumn
    {
        protected string m_caption;
        protected int m_width = 100;
        protected int m_minWidth = 20;
        protected Type m_dataType = typeof(string);
        protected RepositoryItem m_columnEditor;
        protected Image m_columnHeaderImage;

        protected RelationshipGridColumn(string name)
        {
            Name = name;
            m_caption = name;
        }

        /// <summary>The column's field name in the grid.</summary>
        public string Name { get; private set; }

        public string Caption { get { return m_caption; } }
        public int Width { get { return m_width; } }
        public int MinWidth { get { return m_minWidth; } }
        public Type DataType { get { return m_dataType; } }
        public Image ColumnHeaderImage { get { return m_columnHeaderImage; } set { m_columnHeaderImage = value; } }

        /// <summary>The in-place editor of the column's cells; null leaves the cells read-only text.</summary>
        public RepositoryItem ColumnEditor
        {
            get { return m_columnEditor; }
            set { m_columnEditor = value; }
        }

        public ColumnValueChangedCallback ColumnValueChangedCallback { get; set; }

        public abstract object GetColumnValue(IEntity entity);

        public virtual bool IsColumnEditable(IEntity entity)
        {
            return false;
        }

        public virtual bool IsColumnValueChanged(IEntity entity, object currentUiValue)
        {
            return false;
        }

        /// <summary>Checks a value typed into the cell; the proposed value is what the cell keeps.</summary>
        public virtual bool ValidateNewValue(IEntity entity, object newValue, out object proposedValue, out string errorMessage)
        {
            proposedValue = newValue;
            errorMessage = null;
            return true;
        }
    }
}
