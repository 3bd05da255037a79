/*
 * Provides a base user control for node views, with overridable hooks for filling and activating
 * the view, and an event that reports a model together with its checked state. Derived views raise
 * NodeStateChanged through OnNodeStateChanged, which forwards the given sender unchanged and does
 * nothing when no handler is attached.
 */
using System;
using System.Drawing;
using Connectivity.Common;
using Connectivity.Common.Windows;

namespace Connectivity.AutoCAD.Forms
{
    public class NodeControl : System.Windows.Forms.UserControl
    {
        #region "Fields"
        /// <summary>
        /// These are static readonly, so every instance and every derived view shares the same
        /// disabled colours.
        /// </summary>
        public static readonly Color DisabledForeColor = Color.Gray;
        public static readonly Color DisabledBackColor = Color.White;
        #endregion

        /// <summary>
        /// Fills the view from the owner's model; each view renders it its own way.
        /// </summary>
        protected virtual void PopulateViewModel()
        {
        }

        /// <summary>
        /// Called by the owner when this view is shown.
        /// </summary>
        public virtual void ActivateView()
        {
        }

        #region Node State Changed Delegate
        public delegate void NodeStateChangedHandler(object sender, NodeStateChangedEventArgs e);
        public virtual event NodeStateChangedHandler NodeStateChanged;
        protected void OnNodeStateChanged(object sender, NodeStateChangedEventArgs e)
        {
            if (NodeStateChanged != null)
                NodeStateChanged(sender, e);
        }
        #endregion
    }

    public class NodeStateChangedEventArgs : EventArgs
    {
        #region Fields
        private IModel _model;
        private bool _checked;
        #endregion

        /// <summary>
        /// The model and check state are set only here; neither property has a setter, so the
        /// arguments cannot change after they are raised.
        /// </summary>
        public NodeStateChangedEventArgs(IModel model, bool checkState)
        {
            _model = model;
            _checked = checkState;
        }

        #region Properties
        public IModel Model
        {
            get { return _model; }
        }
        public bool Checked
        {
            get { return _checked; }
        }
        #endregion
    }
}
