using System;
using System.Runtime.InteropServices;

namespace Connectivity.InventorAddin.EdmAddin
{
   /// <summary>
   /// Provides commands for an Inventor Add-In.
   /// </summary>
   [Guid("48B682BC-42E6-4953-84C5-3D253B52E77A")]
   public class AddInServer : Inventor.ApplicationAddInServer
   {
      /// <summary>
      /// Must match the Guid attribute on this class, because the host identifies the add-in by
      /// that value.
      /// </summary>
      public const string kAddinGUID = "48B682BC-42E6-4953-84C5-3D253B52E77A";
      private EdmAddInServer m_edmAddInServer;

      /// <summary>
      /// Initializes a new instance of the AddInServer class.
      /// </summary>
      public AddInServer()
      {
         m_edmAddInServer = new EdmAddInServer();
      }

      /// <summary>
      /// Called when an add-in is loaded.
      /// </summary>
      /// <param name="AddInSiteObject">Provides access to the add-in connection site.</param>
      /// <param name="FirstTime">True if this is the first time the add-in is loaded; false if the add-in has been loaded previously.</param>
      public void Activate(Inventor.ApplicationAddInSite AddInSiteObject, bool FirstTime)
      {
         try
         {
            m_edmAddInServer.Activate(AddInSiteObject, FirstTime);
         }
         catch (Exception)
         {
            // A bare throw keeps the original stack trace, so a failed activation surfaces to the
            // host unchanged.
            throw;
         }
      }

      /// <summary>
      /// Called when the add-in is removed.
      /// </summary>
      public void Deactivate()
      {
         try
         {
            // Errors during teardown are ignored so that the reference is still released below.
            m_edmAddInServer.Deactivate();
         }
         catch { }
         m_edmAddInServer = null;

         // Collecting and running finalizers releases COM wrappers held by the add-in now instead
         // of at some later collection.
         GC.Collect();
         GC.WaitForPendingFinalizers();
      }

      /// <summary>
      /// Called when a defined key is pressed by the user.
      /// </summary>
      /// <param name="CommandID"></param>
      public void ExecuteCommand(int CommandID)
      {
         // This is included solely to implement the Application Add-In interface;
         // nothing is done in this method.
      }

      /// <summary>
      /// Gets managed object required by Inventor automation.
      /// </summary>
      public object Automation
      {
         // After Deactivate the field is null, so reading this then throws.
         get { return m_edmAddInServer.Automation; }
      }
   }
}
