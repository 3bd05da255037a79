using System;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels
{
    /// <summary>
    /// This class is used to do an Action when disposed.
    ///
    /// That lets you make statements like:
    ///   using (new ActionOnDisposeClass(() =&gt; { // Do something when disposed. }))
    ///   {
    ///      // Do something while in a protected state.
    ///   }  // Do something when disposed.
    ///
    ///   // Example that resets some flag:
    ///
    ///     using (new ActionOnDisposeClass(() =&gt; m_updatingTreeNodeCheckState = false))
    ///     {
    ///         // Prevent event handlers that are triggered in code below
    ///         // from calling the code in this function. The method scope
    ///         // is exited while some events are still pending and we want
    ///         // to avoid multiple executions of the code.   The setting of
    ///         // the flag value back to false is done in a Action class
    ///         // object.
    ///
    ///         m_updatingTreeNodeCheckState = true;
    ///
    ///         // some code here raises events that we want to be protected from.
    ///   }
    /// </summary>
    public class ActionOnDisposeClass : System.IDisposable
    {
        /// <summary>
        /// A null action is allowed; Dispose then does nothing.
        /// </summary>
        public ActionOnDisposeClass(Action disposeAction)
        {
            m_disposeAction = disposeAction;
        }

        public void Dispose()
        {
            // The action runs again on every Dispose call, so calling Dispose twice runs it twice.
            if (m_disposeAction != null)
                m_disposeAction();
        }

        System.Action m_disposeAction;
    }
}
