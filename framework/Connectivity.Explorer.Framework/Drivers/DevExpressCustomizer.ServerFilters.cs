namespace Connectivity.Explorer.Framework
{
    public abstract partial class DevExpressCustomizer
    {
        /// <summary> Raised when the column filters that the server evaluates change. </summary>
        public event GridState.ServerFilterChangedEventHandler ServerFilterChanged;

        /// <summary> Raises ServerFilterChanged after the state's server filters were changed. </summary>
        public void OnServerFilterChanged()
        {
            ServerFilterChanged?.Invoke(m_state);
        }

        /// <summary> Reads the control's current column layout back into the state. </summary>
        public virtual void SyncGridStates()
        {
        }
    }
}
