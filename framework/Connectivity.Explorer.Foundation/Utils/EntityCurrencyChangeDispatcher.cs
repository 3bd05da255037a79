using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.Common.Services;

namespace Connectivity.Explorer.Foundation.Utils
{
    /// <summary>
    /// A scope around requests that change entities (delete, link, ...): the requests report the
    /// entities they changed to <see cref="Current"/>, and when the outermost scope ends the main
    /// view is refreshed once to show the changes. Inner scopes hand their changes outwards.
    /// </summary>
    public sealed class EntityCurrencyChangeDispatcher : IDisposable, ICurrencyChangeService
    {
        [ThreadStatic]
        private static EntityCurrencyChangeDispatcher s_current;

        private readonly EntityCurrencyChangeDispatcher m_outer;
        private readonly List<object> m_changedItems = new List<object>();
        private bool m_disposed;

        public EntityCurrencyChangeDispatcher()
        {
            m_outer = s_current;
            s_current = this;
        }

        /// <summary> The innermost open scope of this thread; null outside any. </summary>
        public static EntityCurrencyChangeDispatcher Current
        {
            get { return s_current; }
        }

        /// <summary> The entities reported changed so far. </summary>
        public IList<object> ChangedItems
        {
            get { return m_changedItems; }
        }

        public void CurrencyUpdated(CommonRequestEventArgs args, object changedItem)
        {
            m_changedItems.Add(changedItem);
        }

        public void Dispose()
        {
            if (m_disposed)
                return;
            m_disposed = true;
            s_current = m_outer;
            if (m_outer != null)
                m_outer.m_changedItems.AddRange(m_changedItems);
            else if (ExplorerApp.Application != null && ExplorerApp.Application.ExplorerForm != null)
                ExplorerApp.Application.ExplorerForm.RefreshView();
        }
    }
}
