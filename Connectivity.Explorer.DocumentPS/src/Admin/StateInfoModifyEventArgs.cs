/*
 * Event data carrying one StateHelper, fixed at construction and read-only here, though the
 * helper's own properties remain settable.
 */
using System;

namespace Connectivity.Explorer.DocumentPS.Admin
{
  public class StateInfoModifyEventArgs : EventArgs 
  {
    private StateHelper m_stateHelp;
    public StateHelper StateHelper
    {
      get { return m_stateHelp; } 
    }
    public StateInfoModifyEventArgs(StateHelper helper)
    {
      m_stateHelp = helper;
    }  

  }
}
