using System;
using System.Drawing;
using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Document.Controls;
using Connectivity.Explorer.Document.Objects;

namespace Connectivity.AutoCAD.Forms
{
    public class NodeControl : VaultActionBasePlugin
    {
        #region "Fields"
        public readonly Color DisabledForeColor = Color.Gray;
        public readonly Color DisabledBackColor = Color.White;
        #endregion

        #region Node State Changed Delegate
        public delegate void NodeStateChangedHandler(object sender, NodeStateChangedEventArgs e);
        /// <summary>
        /// Raised only through OnNodeStateChanged; the sender passed there is forwarded unchanged.
        /// </summary>
        public virtual event NodeStateChangedHandler NodeStateChanged;
        protected void OnNodeStateChanged(object sender, NodeStateChangedEventArgs e)
        {
            // No handler attached leaves the event null, so raising it is skipped.
            if (NodeStateChanged != null)
                NodeStateChanged(sender, e);
        }
        #endregion
    }

    /// <summary>
    /// Carries the model whose check state changed and the new state; both are fixed at
    /// construction.
    /// </summary>
    public class NodeStateChangedEventArgs : EventArgs
    {
        #region Fields
        private IModel _model;
        private bool _checked;
        #endregion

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
