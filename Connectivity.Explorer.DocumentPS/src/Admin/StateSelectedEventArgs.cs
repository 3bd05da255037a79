/*
 * Carries a selected lifecycle state and an enabled flag to event handlers. Both are set in the
 * constructor and are read-only afterwards, while IdToSwapOrderWith stays settable after creation.
 */
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public class StateSelectedEventArgs : System.EventArgs
    {
        private LifecycleState m_selectedState;

        public LifecycleState SelectedState
        {
            get { return m_selectedState; }
        }

        /// <summary>
        /// Starts as true, the same value as the constructor's default argument.
        /// </summary>
        private bool m_stateEnable = true;
        public bool StateEnable
        {
            get { return m_stateEnable; }
        }
        public long IdToSwapOrderWith { get; set; }

        public StateSelectedEventArgs(LifecycleState currentState, bool stateEnable = true)
        {
            m_selectedState = currentState;
            m_stateEnable = stateEnable;
        }
    }
}
