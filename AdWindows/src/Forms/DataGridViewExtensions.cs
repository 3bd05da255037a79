/*
 * Keeps a DataGridView's column widths and header sizes in step with its container's scale. The
 * extension methods get per-grid data tied to the container. Enabling a feature applies the
 * container's absolute factor once, and each later post-scale event applies that pass's relative
 * factor. Column widths and row header width follow the horizontal factor, and column header
 * height follows the vertical one. Separate ScaleColumnWidth overloads apply the absolute factor
 * once, to a whole grid or to one column, without subscribing.
 */
using Autodesk.Windows.Interop;
using System.Collections;
using System.Windows.Forms;
using wf = System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class DataGridViewExtensions
    {
        private static readonly ControlExtensionDataCollection<DataGridView, Data> _collection = new ControlExtensionDataCollection<DataGridView, Data>();

        private sealed class Data : ControlExtensionDataPost<DataGridView>
        {
            private bool _enableAutoScaleColumnWidth = false;
            private bool _enableAutoScaleHeaderSize = false;

            /// <summary>
            /// Both flags are cleared so that data reattached later starts with both features off.
            /// </summary>
            protected internal override void Detach(DataGridView component)
            {
                _enableAutoScaleColumnWidth = false;
                _enableAutoScaleHeaderSize = false;

                base.Detach(component);
            }

            public void EnableAutoScaleColumnWidth()
            {
                // Enabling again is a no-op, so the catch-up scaling runs once per attachment.
                if (_enableAutoScaleColumnWidth)
                    return;
                _enableAutoScaleColumnWidth = true;

                // A pending pass is left to the post-scale event, which applies its relative
                // factor. Otherwise, with the container already at 1.5, a 100-wide column becomes
                // 150.
                if (!ParentData.ContainerScaling)
                    ScaleColumnWidth(ParentData.AbsoluteFactor, Component.Columns);
            }

            public void EnableAutoScaleHeaderSize()
            {
                if (_enableAutoScaleHeaderSize)
                    return;
                _enableAutoScaleHeaderSize = true;

                // Catches up under the same rule as the columns, using the header sizes as they
                // are now.
                if (!ParentData.ContainerScaling)
                    ScaleHeaderSize(ParentData.AbsoluteFactor);
            }

            protected override void OnParentPostContainerScale(object sender, ContainerScaleEventArgs e)
            {
                if (_enableAutoScaleColumnWidth)
                    ScaleColumnWidth(e.RelativeFactor, Component.Columns);

                if (_enableAutoScaleHeaderSize)
                    ScaleHeaderSize(e.RelativeFactor);
            }

            public static void ScaleColumnWidth(ScaleFactor2D factor, IEnumerable columns)
            {
                // Only the horizontal factor matters for widths, and a factor of exactly one
                // changes nothing.
                ScaleFactor scaleFactor = factor.X;

                if (scaleFactor == ScaleFactor.One)
                    return;

                // Width and minimum are updated in opposite orders because the grid keeps a
                // column's width at or above its minimum. When growing, the width is widened
                // before the minimum rises. When shrinking, the minimum drops first so the width
                // can follow.
                if ((double)scaleFactor > 1)
                {
                    foreach (wf.DataGridViewColumn dataGridViewColumn in columns)
                    {
                        // Only columns whose effective auto-size mode leaves the width unmanaged
                        // are resized; auto-sized columns are left to the grid.
                        switch (dataGridViewColumn.InheritedAutoSizeMode)
                        {
                            case wf.DataGridViewAutoSizeColumnMode.NotSet:
                            case wf.DataGridViewAutoSizeColumnMode.None:
                                dataGridViewColumn.Width *= scaleFactor;
                                break;
                        }

                        // With a factor of 2.0, width 100 becomes 200 and then minimum 40 becomes
                        // 80. MakeSafe keeps the minimum within 2..short.MaxValue.
                        dataGridViewColumn.MinimumWidth = scaleFactor.Scale(dataGridViewColumn.MinimumWidth, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero).MakeSafe(2, short.MaxValue);
                    }
                }
                else
                {
                    foreach (wf.DataGridViewColumn dataGridViewColumn in columns)
                    {
                        // With a factor of 0.5, minimum 40 becomes 20 first, and then width 100
                        // becomes 50.
                        dataGridViewColumn.MinimumWidth = scaleFactor.Scale(dataGridViewColumn.MinimumWidth, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero).MakeSafe(2, short.MaxValue);

                        switch (dataGridViewColumn.InheritedAutoSizeMode)
                        {
                            case wf.DataGridViewAutoSizeColumnMode.NotSet:
                            case wf.DataGridViewAutoSizeColumnMode.None:
                                dataGridViewColumn.Width *= scaleFactor;
                                break;
                        }
                    }
                }
            }

            private void ScaleHeaderSize(ScaleFactor2D factor)
            {
                // Row header width follows X and changes only in the two manual size modes; the
                // automatic modes are left to the grid. The result is rounded away from zero and
                // held within 4..short.MaxValue.
                if (factor.X != ScaleFactor.One)
                {
                    switch (Component.RowHeadersWidthSizeMode)
                    {
                        case wf.DataGridViewRowHeadersWidthSizeMode.DisableResizing:
                        case wf.DataGridViewRowHeadersWidthSizeMode.EnableResizing:
                            Component.RowHeadersWidth = factor.X.Scale(Component.RowHeadersWidth, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero).MakeSafe(4, short.MaxValue);
                            break;
                    }
                }

                // Column header height follows Y under the same rule, so 23 at 1.25 gives 28.75,
                // which rounds to 29.
                if (factor.Y != ScaleFactor.One)
                {
                    switch (Component.ColumnHeadersHeightSizeMode)
                    {
                        case wf.DataGridViewColumnHeadersHeightSizeMode.DisableResizing:
                        case wf.DataGridViewColumnHeadersHeightSizeMode.EnableResizing:
                            Component.ColumnHeadersHeight = factor.Y.Scale(Component.ColumnHeadersHeight, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero).MakeSafe(4, short.MaxValue);
                            break;
                    }
                }
            }
        }

        public static void EnableAutoScaleColumnWidth(this DataGridView dataGridView, ContainerControl container)
        {
            if (dataGridView == null)
                throw new System.ArgumentNullException(nameof(dataGridView));

            if (container == null)
                throw new System.ArgumentNullException(nameof(container));

            _collection.GetCreateData(dataGridView, container).EnableAutoScaleColumnWidth();
        }

        public static void EnableAutoScaleHeaderSize(this DataGridView dataGridView, ContainerControl container)
        {
            if (dataGridView == null)
                throw new System.ArgumentNullException(nameof(dataGridView));

            if (container == null)
                throw new System.ArgumentNullException(nameof(container));

            _collection.GetCreateData(dataGridView, container).EnableAutoScaleHeaderSize();
        }

        /// <summary>
        /// Applies the container's whole absolute factor rather than a relative one, and keeps no
        /// state. Each call multiplies again, so two calls at 1.5 turn 100 into 225.
        /// </summary>
        public static void ScaleColumnWidth(this DataGridView dataGridView, ContainerControl container)
        {
            if (dataGridView == null)
                throw new System.ArgumentNullException(nameof(dataGridView));

            if (container == null)
                throw new System.ArgumentNullException(nameof(container));

            Data.ScaleColumnWidth(container.GetAbsoluteScaleFactor(), dataGridView.Columns);
        }

        /// <summary>
        /// The single column is wrapped in an array so it follows the same ordering rules. A column
        /// added after earlier passes can catch up to the full absolute factor this way.
        /// </summary>
        public static void ScaleColumnWidth(this DataGridViewColumn dataGridViewColumn, ContainerControl container)
        {
            if (dataGridViewColumn == null)
                throw new System.ArgumentNullException(nameof(dataGridViewColumn));

            if (container == null)
                throw new System.ArgumentNullException(nameof(container));

            Data.ScaleColumnWidth(container.GetAbsoluteScaleFactor(), new DataGridViewColumn[] { dataGridViewColumn });
        }
    }
}
