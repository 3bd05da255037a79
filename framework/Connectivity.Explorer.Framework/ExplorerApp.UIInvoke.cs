using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        /// <summary> The product's name without its version, as help and about captions show it. </summary>
        public string TitleNoVersion
        {
            get { return ProductNameNoVersion; }
        }

        /// <summary>
        /// Runs method on the main window's thread and returns its result; directly when there is
        /// no window yet or the caller is on that thread.
        /// </summary>
        public object UIInvoke(Delegate method, object[] args)
        {
            Control form = ExplorerForm;
            if (form == null || form.IsDisposed || !form.IsHandleCreated || !form.InvokeRequired)
                return method.DynamicInvoke(args);
            return form.Invoke(method, args);
        }
    }
}
