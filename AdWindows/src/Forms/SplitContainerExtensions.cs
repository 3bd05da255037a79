/*
 * Keeps SplitContainer panel minimum sizes in step with DPI scaling, and sets splitter cursors.
 * When scaling is enabled and before each container scale, Data saves the current minimums and the
 * factor, then zeroes both minimums. On the split's next own Layout, Data sets the saved minimums
 * times the factor along the split axis. It then raises ControlAutoScaleCompleted, for which it
 * registered in the parent's list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class SplitContainerExtensions
    {
        private static readonly ControlExtensionDataCollection<SplitContainer, Data> _collection =
            new ControlExtensionDataCollection<SplitContainer, Data>();

        /// <summary>Enables an automatic measurement transformation of Panel1MinSize and Panel2MinSize
        /// depending on the current screen DPI.</summary>
        public static void EnableAutoScaleMinSize(this SplitContainer split, ContainerControl container)
        {
            if (split == null)
                throw new ArgumentNullException("split");
            if (container == null)
                throw new ArgumentNullException("container");

            _collection.GetCreateData(split, container).EnableAutoScaleMinSize();
        }

        /// <summary>Uses the system size cursor instead the IntPtr.Zero, a move cursor.</summary>
        public static void UseSystemSizeCursor(this SplitContainer split)
        {
            if (split == null)
                throw new ArgumentNullException("split");

            // A fixed splitter gets the default cursor. A vertical splitter moves sideways and a
            // horizontal one moves up and down, so they get SizeWE and SizeNS.
            if (split.IsSplitterFixed)
                split.Cursor = Cursors.Default;
            else if (split.Orientation == Orientation.Vertical)
                split.Cursor = Cursors.SizeWE;
            else if (split.Orientation == Orientation.Horizontal)
                split.Cursor = Cursors.SizeNS;
            // The panels are reset to Default so they do not show the cursor set on the split.
            split.Panel1.Cursor = Cursors.Default;
            split.Panel2.Cursor = Cursors.Default;
        }

        private sealed class Data : ControlExtensionDataPre<SplitContainer>, IControlExtensionAutoScaleCompleted
        {
            #region Events

            public event EventHandler ControlAutoScaleCompleted;

            #endregion

            private bool _enableAutoScaleMinSize;
            private Tuple<int, int, ScaleFactor2D> _enableAutoScaleMinSizeData;

            private void Component_Layout(object sender, LayoutEventArgs e)
            {
                // Layouts raised for child controls are ignored; only the split's own layout
                // applies the pending data.
                if (e.AffectedComponent != Component)
                    return;
                if (_enableAutoScaleMinSizeData == null)
                    return;

                var data = _enableAutoScaleMinSizeData;
                // The pending data is cleared before the minimums are set, so any Layout raised
                // while setting them finds nothing to apply.
                _enableAutoScaleMinSizeData = null;

                // A vertical split places its panels side by side, so the minimums are widths and
                // use factor.X; otherwise they are heights and use factor.Y.
                var factor = Component.Orientation == Orientation.Vertical ? data.Item3.X : data.Item3.Y;
                // If an assignment throws, that minimum keeps the 0 set by ScaleMinSizeData, and
                // the completion event is still raised.
                try
                {
                    Component.Panel1MinSize = data.Item1 * factor;
                    Component.Panel2MinSize = data.Item2 * factor;
                }
                catch (InvalidOperationException)
                {
                    //  Catch Exception: Specified panel minimum size
                    //  'Length' is not valid because it exceeds SplitterDistance.
                }

                ControlAutoScaleCompleted?.Invoke(this, EventArgs.Empty);
            }

            protected internal override void Detach(SplitContainer component)
            {
                // Handlers are removed only when enabling added them, so detaching a split that
                // was never enabled touches nothing.
                if (_enableAutoScaleMinSize)
                {
                    Component.Layout -= Component_Layout;
                    ParentData.ControlAutoScaleCompleted.Remove(this);
                    _enableAutoScaleMinSize = false;
                }

                base.Detach(component);
            }

            public void EnableAutoScaleMinSize()
            {
                if (_enableAutoScaleMinSize)
                    return;

                _enableAutoScaleMinSize = true;
                Component.Layout += Component_Layout;
                ParentData.ControlAutoScaleCompleted.Add(this);

                ScaleMinSizeData(ParentData.AbsoluteFactor);
            }

            protected override void OnParentPreContainerScale(object sender, ContainerScaleEventArgs e)
            {
                // Each container scale saves and zeroes the minimums again, this time with the
                // relative factor.
                ScaleMinSizeData(e.RelativeFactor);
            }

            private void ScaleMinSizeData(ScaleFactor2D factor)
            {
                _enableAutoScaleMinSizeData = Tuple.Create(
                    Component.Panel1MinSize, Component.Panel2MinSize, factor);
                // Both minimums stay at zero until the next Layout, so during scaling the old
                // minimums cannot exceed SplitterDistance.
                Component.Panel1MinSize = 0;
                Component.Panel2MinSize = 0;
            }
        }
    }
}
